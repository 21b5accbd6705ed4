/*
 * Splits, combines and maintains a stack of folders holding documents and pages, keeping the
 * in-memory collections, the ODBC database and change notifications in step. SplitDocument works
 * only on database records: every loadable page of a document gets its own new document record in
 * the same folder, and the source is deleted once it has no pages left. CombinePages does the
 * reverse on loaded objects, moving the chosen pages into one new document, deleting emptied
 * source documents and raising one batched stack event. Adding, creating, removing and deleting
 * folders update _collection and attach or detach the FolderModified and DocStateChanged handlers;
 * while the stack is updating, notifications are queued through AddFolderChangedEventArgsWithLock
 * instead of raised. Update writes item positions and states back to SYS_MAPPEN and SYS_DMS_HEFT,
 * and CreateOCR and ArchivierenIntern walk the folders with progress bars and cancellation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;
using System.IO;
using System.Security.Cryptography;

using Dralalio.Common;
using Dralalio.Context;
using common_cs;

using UAManagement;
using UAManagement.Capture;
using UAManagement.Context;
using DatevConnectApiClient;

namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        #region Statische Methoden

        /// <summary>
        /// Splittet ein Dokument in 2 Dokumente auf
        /// </summary>
        /// <param name="sDocID"></param>
        /// <returns></returns>
        public static UAManagement.StringResult SplitDocument(string sDocID, string sKuerzel, int nMandNr, int nKanzlei, UniarchModul modul, CBaseSystemContext baseSystemContext)
        {
            // ret starts with no error and an empty result; every early exit sets Error and resets
            // Result to empty, so callers detect failure through Error, while success returns the
            // folder ID in Result.
            StringResult ret = new StringResult();

            ret.Error = null;
            ret.Result = string.Empty;

            try
            {
                // Daten laden --------------------------------------------------------------------------------------------------------------
                using (OdbcConnection con = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD))
                {
                    // All lookups, record creations and page moves share this one connection; the
                    // using block closes it on every return path, including the early returns
                    // below.
                    con.Open();

                    // Dokument ----------------------
                    CDocumentData dDocument = Document.GetById(sDocID, con);
                    if (dDocument == null)
                    {
                        ret.Error = new CManageError("Das betroffene Dokument (ID: " + sDocID + ") konnte nicht gefunden werden.");
                        ret.Result = string.Empty;
                        return ret;
                    }
                    // Seiten ------------------------
                    string[] idsPages = Document.GetPageIDs(sDocID, con);
                    // A document without pages is reported as an error instead of being split,
                    // because there would be nothing to move.
                    if (idsPages == null || idsPages.Length == 0)
                    {
                        ret.Error = new CManageError("Das betroffene Dokument (ID: " + sDocID + ") enthält keine Seiten.");
                        ret.Result = string.Empty;
                        return ret;
                    }
                    // Mappe -------------------------
                    FolderInfo fMappeQelle = Folder.GetById(dDocument.MAPPEN_ID, con);
                    // The source folder also receives the new documents; if it is missing, the
                    // method stops before any record has been created, so nothing has changed yet.
                    if (fMappeQelle == null)
                    {
                        ret.Error = new CManageError("Die betroffene Mappe (ID: " + dDocument.MAPPEN_ID + ") konnte nicht gefunden werden.");
                        ret.Result = string.Empty;
                        return ret;
                    }
                    // Hefttyp -------------------------
                    string strHeftTyp = "";
                    // Finance documents are typed "Beleg", all others "Dokument"; CombinePages
                    // applies the same rule.
                    if (modul == UniarchModul.Finance)
                    {
                        strHeftTyp = "Beleg";
                    }
                    else
                    {
                        strHeftTyp = "Dokument";
                    }


                    // Ablage erzeugen und Seiten zuordnen -------------------------------------------------------------------------------------
                    foreach (string strPageID in idsPages)
                    {
                        // Pages that cannot be loaded are skipped without error; they stay in the
                        // source document, so the later recheck finds pages left and the source is
                        // kept.
                        CPage page = CPage.GetFromId(baseSystemContext, strPageID);
                        if (page != null)
                        {
                            // Neuen Heftungseintrag erzeugen
                            string strHeftMapping = string.Empty;
                            // Only the Finance module builds a mapping, and a positive Kanzlei
                            // number takes priority: nKanzlei 42 gives
                            // "Kanzlei:00000042:RECHNUNGEN"; with 0 the mandant number is padded
                            // to eight digits under "MANDANTEN:". Other modules keep an empty
                            // mapping.
                            if (modul == UniarchModul.Finance)
                            {
                                if (nKanzlei > 0)
                                    strHeftMapping = "Kanzlei:" + nKanzlei.ToString("00000000") + ":RECHNUNGEN";
                                else
                                    strHeftMapping = "MANDANTEN:" + nMandNr.ToString("00000000") + ":RECHNUNGEN";
                            }

                            // One new document record per page, created in the source folder with
                            // the current time and sKuerzel as creator; the many zero and empty
                            // arguments are positional values whose meaning is set by
                            // Document.Create.
                            CDocumentData heftung = Document.Create(fMappeQelle.ID, strHeftTyp, 0, 0, 0, 0, 0, 0, DateTime.Now, sKuerzel, 0, 1, "", strHeftMapping, "", false, "", null, false, 0, 0, con);
                            // Returning here leaves the documents created and pages moved in
                            // earlier iterations in the database; nothing is rolled back on this
                            // connection.
                            if (heftung == null)
                            {
                                ret.Error = new CManageError("Die neue Heftung konnte nicht erstellt werden.");
                                ret.Result = string.Empty;
                                return ret;
                            }

                            // Moves the page to the new document; a false result also stops the
                            // loop with the earlier moves already stored.
                            bool bPageChangeDoc = page.ChangeHeftung(heftung.ID, con);
                            if (!bPageChangeDoc)
                            {
                                ret.Error = new CManageError("Die Seite (ID: " + page.Data.SYS_ID + ") konnte nicht verschoben werden.");
                                ret.Result = string.Empty;
                                return ret;
                            }
                        }
                    }


                    // Prüfen, ob alle Seiten verschoben wurden;
                    // falls das Dokument keine Seiten mehr enthält, wird es gelöscht
                    string[] idsPages2 = Document.GetPageIDs(sDocID, con);
                    // Reading the page IDs again from the database, rather than counting loop
                    // successes, means the source is deleted only when it really has no pages,
                    // e.g. not when a page was skipped above.
                    if (idsPages2 == null || idsPages2.Length == 0)
                    {
                        // Dokument löschen
                        BoolResult retDel = CDocument.DeleteFinally(sDocID, baseSystemContext);
                        if (!retDel.Result)
                        {
                            // The delete error is passed on unchanged, while the new documents and
                            // moved pages remain.
                            ret.Error = retDel.Error;
                            ret.Result = string.Empty;
                            return ret;
                        }
                    }


                    // Alles gut
                    ret.Error = null;
                    // On success callers get the folder holding the new documents, not the IDs of
                    // the new documents.
                    ret.Result = fMappeQelle.ID;

                }
                return ret;
            }
            catch (Exception e)
            {
                // Any exception, including a failure to open the connection, becomes an error
                // carrying the full exception text; changes made before the exception remain.
                ret.Error = new CManageError("Unerwarteter Fehler beim Aufheben der Heftung (ID: " + sDocID + "):\n\n" + e.ToString());
                ret.Result = string.Empty;
                return ret;
            }
        }
        #endregion

        /// <summary>
        /// Moves the given pages, in the order of sPageIds, into one new document inserted into the
        /// folder of the first page's document at that document's position. Always returns 0;
        /// exceptions propagate after the finally block stops the progress bar.
        /// </summary>
        public int CombinePages(string[] sPageIds)
        {
            try
            {
                // The progress bar is shown only when resources and ProgressInfo exist, with a
                // range from 0 to the page count; the finally block stops it under the same
                // checks.
                if (this._SystemContext.Resources != null)
                {
                    if (this._SystemContext.Resources.ProgressInfo != null)
                    {
                        this._SystemContext.Resources.ProgressInfo.BarCount = 1;
                        this._SystemContext.Resources.ProgressInfo.Start(0, sPageIds.Length, "Heftung zusammenführen", true);
                    }
                }
                // strBuilder gathers the page DELETED events on the source side and eventsTarget
                // the CREATED events on the target side; kept apart so all deletions come before
                // all creations in the final event array.
                List<FolderChangedEventArgs> strBuilder = new List<FolderChangedEventArgs>();
                List<FolderChangedEventArgs> eventsTarget = new List<FolderChangedEventArgs>();
                List<CPage> oPages = new List<CPage>();
                foreach (string sPageid in sPageIds)
                {
                    // The result of GetFromId is added without a check; a null entry fails later
                    // at oPages[0].Data or in the move loop.
                    oPages.Add(CPage.GetFromId(_SystemContext.Data.GetBaseSystemContext(), sPageid));
                }
                // Empty input returns before anything is created; the finally block still stops
                // the progress bar.
                if (oPages.Count == 0)
                    return 0;

                // The first page alone decides the target folder and the position of the new
                // document.
                CCapUDDocument doc = GetDocumentFromID(oPages[0].Data.HEFT_ID);

                CFolder folder = GetFolderFromID(doc.Parent.Guid);

                string strHeftTyp = "";
                if (Modul == UniarchModul.Finance)
                {
                    strHeftTyp = "Beleg";
                }
                else
                {
                    strHeftTyp = "Dokument";
                }

                // The new document gets no ID here and is placed at the position of the first
                // page's source document, marked RED and given the folder's automatic analysis and
                // OCR settings.
                CCapUDDocument docTarget = new CCapUDDocument(null, strHeftTyp, folder, _modul, doc.Pos);
                folder.AddDocument(docTarget, doc.Pos);
                docTarget.SignalLightState = ThumbSLightState.RED;
                docTarget.AutoAnalyse = folder.AutoAnalyse;
                docTarget.AutoOCR = folder.AutoOCR;
                // dDocuments holds each source document once, keyed by Guid, so it is checked for
                // emptiness only once even when several pages come from it.
                Dictionary<string, CCapUDDocument> dDocuments = new Dictionary<string, CCapUDDocument>();

                // Verschieben der Seiten
                foreach (CPage docPage in oPages)
                {
                    CCapUDDocument sourceDoc = GetDocumentFromID(docPage.Data.HEFT_ID);
                    // Each page is appended at ItemCollection.Count + 1, so the pages keep the
                    // order of sPageIds: the third page moved goes to position 3 (count 2 plus 1).
                    sourceDoc.MovePage(sourceDoc.GetPageFromID(docPage.Data.SYS_ID), docTarget, docTarget.ItemCollection.Count + 1);
                    if (!dDocuments.ContainsKey(sourceDoc.Guid))
                        dDocuments.Add(sourceDoc.Guid, sourceDoc);

                    // The source event nests folder, document and page: the source document's
                    // folder, the source document and the removed page.
                    FolderChangedEventArgs fsourceChanged = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, sourceDoc.Parent.Guid,
                                                                                        new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, sourceDoc.Guid,
                                                                                            new PageChangedEventArgs(CONTAINER_ACTION.DELETED, PAGE_ACTION.NONE, docPage.Data.HEFT_ID, docPage.Data.SYS_ID)));

                    strBuilder.Add(fsourceChanged);

                    // The matching target event names the target folder, the new document and the
                    // same page ID as created.
                    FolderChangedEventArgs ftargetChanged = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folder.Guid,
                                                                                        new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, docTarget.Guid,
                                                                                            new PageChangedEventArgs(CONTAINER_ACTION.CREATED, PAGE_ACTION.NONE, docTarget.Guid, docPage.Data.SYS_ID)));
                    eventsTarget.Add(ftargetChanged);

                    // One progress step per moved page.
                    if (this._SystemContext.Resources != null)
                        if (this._SystemContext.Resources.ProgressInfo != null)
                            this._SystemContext.Resources.ProgressInfo.Step(1, "", true);
                }
                // Emptied source documents are deleted only after all moves, so a document that
                // gives up several pages is not removed while it still has some of them.
                if (dDocuments.Count > 0)
                {
                    OdbcConnection con = null;
                    try
                    {
                        con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);

                        con.Open();
                        foreach (KeyValuePair<string, CCapUDDocument> kp in dDocuments)
                        {
                            // Only source documents left with no items are deleted; documents that
                            // gave up only some pages stay.
                            if (kp.Value.ItemCollection.Count == 0)
                            {
                                CFolder parFolder = kp.Value.Parent as CFolder; 
                                // The document is deleted through its parent folder, using the
                                // open connection.
                                parFolder.DeleteDocument(kp.Value, con);
                            }
                        }
                    }
                    catch
                    {
                    }
                    if(con.State == System.Data.ConnectionState.Open)
                        con.Close();
                }

                // SuspressMessage only suppresses the combined notification; the moves and
                // deletions have already happened.
                if (!this.SuspressMessage)
                {
                    // Target events are appended after the source events, so moving two pages
                    // gives the order delete 1, delete 2, create 1, create 2.
                    strBuilder.AddRange(eventsTarget.ToArray());
                    StackChangedEventArgs eParentArgs = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid,
                                                                                     strBuilder.ToArray());

                    OnStackModified(eParentArgs);
                }
            }
            finally
            {
                // Runs on normal completion, on the early return for empty input and on
                // exceptions.
                if (this._SystemContext.Resources != null)
                {
                    if (this._SystemContext.Resources.ProgressInfo != null)
                    {
                        this._SystemContext.Resources.ProgressInfo.Stop();
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Sortiert die Dokumente und zugehörige Seiten nach dem zugehörigen Ordner
        /// </summary>
        /// <param name="strszDocPages">Die zu sortierenden Seiten in der Form: Dokument-ID:Seiten-ID</param>
        private Dictionary<string, Dictionary<string, List<string>>> SortDocPageWithParent(string[] strszDocPages)
        {
            // Groups "documentID:pageID" strings into folder Guid, then document ID, then page
            // IDs. An entry without a colon yields one part and ar[1] throws. Example: "D1:P1",
            // "D1:P2", "D2:P3" with D1 and D2 in folder F give F mapped to D1 with P1 and P2, and
            // to D2 with P3.
            Dictionary<string, List<string>> dictI = new Dictionary<string, List<string>>();
            Dictionary<string, Dictionary<string, List<string>>> dictO = new Dictionary<string, Dictionary<string, List<string>>>();

            // Verschieben in ein Dictionary, Dok-ID wird dabei zum Key
            foreach (string id in strszDocPages)
            {
                string[] ar = id.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                // The first occurrence of a document ID creates its list; later ones append,
                // keeping the input order of pages.
                if (!dictI.ContainsKey(ar[0]))
                {
                    List<string> pids = new List<string>();
                    pids.Add(ar[1]);
                    dictI.Add(ar[0], pids);
                }
                else
                {
                    dictI[ar[0]].Add(ar[1]);
                }
            }

            // Jetzt die Seiten nach den zugehörigen Dokumenten in ein neues Dictionary verschieben
            foreach (KeyValuePair<string, List<string>> kp in dictI)
            {
                // Each document ID is resolved once here, and its parent's Guid becomes the outer
                // key.
                CCapUDDocument doc = GetDocumentFromID(kp.Key);

                if (!dictO.ContainsKey(doc.Parent.Guid))
                {
                    Dictionary<string, List<string>> pages = new Dictionary<string, List<string>>();
                    pages.Add(kp.Key, kp.Value);
                    dictO.Add(doc.Parent.Guid, pages);
                }
                else
                {
                    // Document IDs are unique keys in dictI, so adding them to an inner dictionary
                    // cannot collide.
                    dictO[doc.Parent.Guid].Add(kp.Key, kp.Value);
                }
            }

            return dictO;
        }

        /// <summary>
        /// Inserts or appends a folder, makes sure it has a database record, notifies or queues the
        /// change and reloads the folder. Returns -1 if creating the folder record failed, else 0;
        /// the folder stays in the collection either way.
        /// </summary>
        public int AddFolder(CFolder mappe, int nPos)
        {
            // With Count 3, nPos 1 inserts at index 1, while nPos 5 or -1 appends with Pos 4; for
            // -1 the first clause cannot hold because Count is never negative, so -1 always leads
            // to the append branch.
            if ((nPos == -1 && nPos > ItemCollection.Count) || (nPos != -1 && nPos <= ItemCollection.Count))
            {
                _collection.Insert(nPos, mappe);
                // Handlers are attached only when the folder reports that its events are not yet
                // set.
                if (!mappe.EventsAreSet)
                {
                    mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                    mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
                }
            }
            else
            {
                mappe.Pos = ItemCollection.Count + 1;
                _collection.Add(mappe);
                if (!mappe.EventsAreSet)
                {
                    mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                    mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
                }
            }
            int nRet = 0;

            // Neuen Eintrag in Datenbank anlegen
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                FolderInfo fInfo = Folder.GetById(mappe.Guid, con);
                // Without an existing record the folder is created with its own data and the
                // stack's ARO and job ID; when the record exists, positions are recalculated and
                // Update rewrites the rows of all items.
                if (fInfo == null)
                {
                    fInfo = Folder.Create(mappe.Guid, mappe.Name, mappe.Ersteller, mappe.FolderType, 
                                          string.Empty, mappe.StapelGuid, ARO, mappe.WORKING_JOB_ID, con, "");
                    if (fInfo == null || fInfo.Error != null)
                    {
                        nRet = -1;
                    }
                }
                else
                {
                    this.RecalcPositions();
                    this.Update();
                }
            }

            // Announces the folder as CREATED with no document details, wrapped in a stack
            // CONTENT_CHANGED event.
            FolderChangedEventArgs eSourceArgs = new FolderChangedEventArgs(CONTAINER_ACTION.CREATED, mappe.Guid, (DocChangedEventArgs[])null);
            StackChangedEventArgs args = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, eSourceArgs);

            if (!mappe.EventsAreSet)
            {
                mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
            }
            //
            // Benachrichtigung nur, wenn der Stapel nicht im Ladevorgang ist;
            // ansonsten werden die Ereignisse gespeichert und nach dem Ladevorgang 
            // alle angeforderten Events auf einmal gezündet.
            //
            if (!Updating)
            {
                if (!SuspressMessage)
                    this.OnStackModified(args);
            }
            else
            {
                if (!SuspressMessage)
                    this.AddFolderChangedEventArgsWithLock(eSourceArgs);
            }

            // Mappe muss neu geladen werden
            mappe.Reload();

            return nRet;

        }

        /// <summary>
        /// Creates a connection object for the overload and closes it afterwards if it is open; the
        /// overload opens it only before the final stack delete.
        /// </summary>
        public bool Delete()
        {
            // Verbindung zur Datenbank holen
            OdbcConnection con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);

            // Löschen
            bool bRet = Delete(con);

            if (con.State == System.Data.ConnectionState.Open)
                con.Close();

            return bRet;
        }

        /// <summary>
        /// Returns false with an error box when AllowDelete refuses; otherwise deletes every
        /// folder, detaches its handlers and removes it from the collection, then deletes the stack
        /// record. The result is true only when Stapel.Delete returns no error; folder deletions
        /// are not checked.
        /// </summary>
        public bool Delete(OdbcConnection con)
        {
            if (!AllowDelete(con))
            {
                _SystemContext.Resources.MessageBox.ShowError("Im Stapel befinden sich nicht exportierte Dokumente mit dem Status 'Fix'.\n\nDer Vorgang wird abgebrochen!", "Bririvan");
                return false;
            }

            this.BeginUpdate();
            // Folders are removed from _collection in a second loop, after the foreach over
            // ItemCollection has finished.
            List<CFolder> folderRemove = new List<CFolder>();
            foreach (CFolder mappe in ItemCollection)
            {
                mappe.Delete(con); // Löschen
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method, so this detaches the handler added earlier.
                mappe.FolderModified -= new System.EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                mappe.DocStateChanged -= new System.EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
                folderRemove.Add(mappe);
            }
            foreach (CFolder fol in folderRemove)
                _collection.Remove(fol);
            this.EndUpdate();
            // Stapel.Delete runs on an open connection, so it is opened here if the earlier steps
            // left it closed.
            if (!(con.State == System.Data.ConnectionState.Open))
                con.Open();
            StapelInfo stapelInfo = this.GetStapelInfoFromCStack();
            CManageError err = UAManagement.Capture.Stapel.Delete(stapelInfo, con);
            if (err == null)
                return true;
            else
                return false;
        }

        private StapelInfo GetStapelInfoFromCStack()
        {
            // Copies the stack's properties into a StapelInfo record for the database delete;
            // enums are stored as ints and the extra info fields as empty strings.
            StapelInfo sInfo = new StapelInfo();

            sInfo.ART = (int)this.StackType;
            sInfo.BESCHREIBUNG = this.Description;
            sInfo.BETRIEBNR = this.BetriebNr;
            // Convert.ToInt32 gives 0 for a null string and throws FormatException for non-numeric
            // text.
            sInfo.BUPERIODE = Convert.ToInt32(this.StrBuPeriode);
            sInfo.ERSTELLER = this.Ersteller;
            sInfo.ERSTELLT = this.Erstellt;
            sInfo.ID = this.Guid;
            sInfo.KANZLEI = this.Kanzlei;
            sInfo.LO_ID = this.Lo_id;
            sInfo.MANDNR = this.MandantContext.Data.MandantNr;
            sInfo.MODUL = (int)this.Modul;
            sInfo.NAME = this.Name;
            sInfo.POS = this.Pos;
            sInfo.USER_ID = this.Kuerzel;
            sInfo.ZUS_INFO1 = "";
            sInfo.ZUS_INFO2 = "";
            sInfo.ZUS_INFO3 = "";

            return sInfo;
        }

        /// <summary>
        /// Removes the folder from memory only: no database change and no handler detaching. The
        /// notification is raised at once or queued while updating, and SuspressMessage is not
        /// checked here.
        /// </summary>
        public void RemoveFromCollection(CFolder folder)
        {
            _collection.Remove(folder);
            if (!Updating)
                OnStackModified(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, folder.Guid)));
            else
            {
                AddFolderChangedEventArgsWithLock(new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, folder.Guid));
            }
        }

        /// <summary>
        /// Recalculates positions, then writes each item's row. Returns -1 as soon as a command
        /// throws, leaving later items unwritten; otherwise 0, with affected row counts ignored.
        /// </summary>
        public int Update()
        {
            this.RecalcPositions();
            int nRet = 0;

            String strSql = string.Empty;
            OdbcCommand cmd = null;

            // Neuen Eintrag in Datenbank anlegen
            using(OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();

                foreach (IStackItem item in this.ItemCollection)
                {
                    if (item is CFolder)
                    {
                        // ODBC placeholders are positional, so the AddWithValue calls must follow
                        // the order of the "?" marks; the empty parameter names play no part.
                        strSql = "UPDATE SYS_MAPPEN SET STAPEL_ID = ? , NAME = ?  , POS = ?  WHERE ID = ?";
                        cmd = new OdbcCommand(strSql, con);
                        cmd.Parameters.AddWithValue("", Guid);
                        cmd.Parameters.AddWithValue("", item.Name);
                        cmd.Parameters.AddWithValue("", item.Pos);
                        cmd.Parameters.AddWithValue("", item.Guid);

                    }
                    else if (item is CCapUDDocument)
                    {
                        CCapUDDocument doc = item as CCapUDDocument;
                        // Twelve placeholders are filled in order; MAPPEN_ID is written as an
                        // empty string and FROM_MULTITIFF and HAS_ALL_DATA as 0.
                        strSql = "UPDATE SYS_DMS_HEFT SET STAPEL_ID = ? , MAPPEN_ID = ? , NAME = ?  , POS = ? , STAT_ARC = ? , STAT_EXP_FIBU = ? , STAT_EXP_DMS = ?, SIGNAL_STATE = ? , STAT_GESP = ? , FROM_MULTITIFF = ? , HAS_ALL_DATA = ? WHERE ID = ?";
                        cmd = new OdbcCommand(strSql, con);
                        cmd.Parameters.AddWithValue("", Guid);
                        cmd.Parameters.AddWithValue("", "");
                        cmd.Parameters.AddWithValue("", item.Name);
                        cmd.Parameters.AddWithValue("", item.Pos);
                        cmd.Parameters.AddWithValue("", (int)doc.ArchivStatus);
                        // The export state is split into the FIBU and DMS flags: DMS_FIBU_EXPORTED
                        // gives 1 and 1, DMS_EXPORTED gives 0 and 1. The two flags are added only
                        // for these four states.
                        switch (doc.ExportStatus)
                        {
                            case ExportingState.NOT_EXPORTED:
                                cmd.Parameters.AddWithValue("", 0);
                                cmd.Parameters.AddWithValue("", 0);
                                break;
                            case ExportingState.FIBU_EXPORTED:
                                cmd.Parameters.AddWithValue("", 1);
                                cmd.Parameters.AddWithValue("", 0);
                                break;
                            case ExportingState.DMS_EXPORTED:
                                cmd.Parameters.AddWithValue("", 0);
                                cmd.Parameters.AddWithValue("", 1);
                                break;
                            case ExportingState.DMS_FIBU_EXPORTED:
                                cmd.Parameters.AddWithValue("", 1);
                                cmd.Parameters.AddWithValue("", 1);
                                break;
                        }
                        cmd.Parameters.AddWithValue("", (int)doc.SignalLightState);
                        cmd.Parameters.AddWithValue("", (int)doc.GesperrtStatus);
                        cmd.Parameters.AddWithValue("", 0);
                        cmd.Parameters.AddWithValue("", 0);
                        cmd.Parameters.AddWithValue("", item.Guid);
                    }
                    try
                    {
                        nRet = (int)cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                        con.Close();
                        return -1;
                    }
                }
                con.Close();
            }
            return 0;

        }

        /// <summary>
        /// Creates a folder at position CountItems + 1 under this stack, copies the stack's OCR,
        /// analysis and message settings and attaches handlers before saving; saving and adding to
        /// the collection both happen between BeginUpdate and EndUpdate.
        /// </summary>
        public CFolder CreateFolder(string sName, FolderTypes type)
        {
            CFolder mappe = new CFolder(null, sName, Guid, CountItems + 1, this, _modul);
            mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
            mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
            mappe.FolderType = type;
            mappe.AutoOCR = AutoOCR;
            mappe.AutoAnalyse = AutoAnalyse;
            mappe.SuspressMessage = SuspressMessage;
            mappe.BeginUpdate();
            mappe.SaveToDB();
            _collection.Add(mappe);
            mappe.EndUpdate();
            return mappe;
        }

        #region IStapelItem Members

        /// <summary>
        /// Runs OCR folder by folder and returns the result of the last folder processed, since
        /// each result overwrites the previous one. Stops on the progress cancel flag, where bar
        /// index 0 also resets the flag and shows a message, or when the parent manager's OCRCancel
        /// is set.
        /// </summary>
        public int CreateOCR()
        {
            int nRet = 0;
            int iBar = _SystemContext.Resources.ProgressInfo.Start(2, 0, this.ItemCollection.Count, "Ordner", false);
            foreach (IStackItem item in this.ItemCollection)
            {
                nRet = item.CreateOCR();
                _SystemContext.Resources.ProgressInfo.Step(iBar, -1, item.Name, true);
                if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    if (iBar == 0)
                    {
                        _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                        _SystemContext.Resources.MessageBox.Show("Die Texterkennung wurde abgebrochen.", "Texte erkennen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
                }
                if (Parent is CStackManager)
                    if ((Parent as CStackManager).OCRCancel)
                    {
                        break;
                    }
            }
            _SystemContext.Resources.ProgressInfo.Stop(iBar);
            return nRet;
        }

        /// <summary>
        /// Appends an item that must be a folder. When bLoaded is false and messages are not
        /// suppressed, CREATED events for every document and its pages are raised or queued; when
        /// bLoaded is true, the handlers are attached instead and no event is built.
        /// </summary>
        internal void Add(object item, bool bLoaded)
        {
            _collection.Add(item);

            //Benachrichtigung
            List<DocChangedEventArgs> docEvArv = new List<DocChangedEventArgs>();
            PageChangedEventArgs[] pEvArea = new PageChangedEventArgs[0];
            if (!bLoaded)
            {
                int i = 0;
                if (!SuspressMessage)
                {
                    foreach (CCapUDDocument dDoc in (item as CFolder).ItemCollection)
                    {
                        // Each document's array is sized to its page count and filled through i,
                        // which restarts at 0 for every document.
                        pEvArea = new PageChangedEventArgs[dDoc.ItemCollection.Count];
                        i = 0;
                        foreach (CPage page in dDoc.ItemCollection)
                        {
                            pEvArea[i++] = new PageChangedEventArgs(CONTAINER_ACTION.CREATED,
                                                                PAGE_ACTION.NONE, dDoc.Guid, page.DocFile.Data.SYS_ID);
                        }
                        DocChangedEventArgs davArDocEvArgs = new DocChangedEventArgs(CONTAINER_ACTION.CREATED,
                                                                                    dDoc.Guid, pEvArea);
                        docEvArv.Add(davArDocEvArgs);
                    }

                    FolderChangedEventArgs fEvArg = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED,
                                                                               (item as CFolder).Guid, docEvArv.ToArray());

                    // While the stack is updating the folder event is queued; otherwise it is
                    // raised at once as a stack event.
                    if (_bIsUpdating)
                    {
                        if (!SuspressMessage)
                            AddFolderChangedEventArgsWithLock(fEvArg);
                    }
                    else
                    {
                        if (!SuspressMessage)
                            OnStackModified(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, fEvArg));
                    }
                }
            }
            else
            {
                ((item as CFolder)).FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                ((item as CFolder)).DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
            }
        }

        #endregion

        #region Event-Handling

        /// <summary>
        /// Forwards a document state change from a folder to the stack's subscribers, keeping the
        /// original sender.
        /// </summary>
        private void CStack_DocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            this.OnDocStateChanged(sender, e);
        }

        /// <summary>
        /// Wraps a folder event in a stack event, queued while updating and raised otherwise, and
        /// dropped in both cases when SuspressMessage is set.
        /// </summary>
        private void CStapel_FolderModified(object sender, FolderChangedEventArgs e)
        {
            FolderChangedEventArgs fEventArgs = e;
            StackChangedEventArgs stEventArgs = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, fEventArgs);

            if (Updating)
            {
                if (!SuspressMessage)
                    AddFolderChangedEventArgsWithLock(fEventArgs);
            }
            else
            {
                if (!SuspressMessage)
                    OnStackModified(stEventArgs);
            }
        }

        /// <summary>
        /// The sender must be a CFolder, since its Guid names the folder; this event is raised
        /// without checking Updating or SuspressMessage.
        /// </summary>
        private void CStapel_DocModified(object sender, DocChangedEventArgs e)
        {
            CFolder mappe = (sender as CFolder);
            DocChangedEventArgs docEventArgs = e;
            FolderChangedEventArgs folderEventArv = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED,mappe.Guid, docEventArgs) ;
            StackChangedEventArgs kanzleiEvents = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED,Guid,folderEventArv);
            OnStackModified(kanzleiEvents);
        }

        /// <summary>
        /// Re-raises a document event as a folder event, using the event's UID as the folder ID.
        /// </summary>
        private void mappe_DocModified(object sender, DocChangedEventArgs e)
        {
            DocChangedEventArgs docEvArgs = e;
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED,
                                                        e.UID, docEvArgs));
        }

        /// <summary>
        /// Raises FolderModified with this stack as sender, only when there are subscribers.
        /// </summary>
        protected virtual void OnFolderModified(FolderChangedEventArgs args)
        {
            if (FolderModified != null)
            {
                FolderModified(this, args);
            }
        }
        #endregion

        /// <summary>
        /// Archives each folder, adds up the error counts returned by the folders and counts their
        /// documents, and returns the total error count. Per-document messages are collected into
        /// one summary dialog unless SuppressMessageBox is set.
        /// </summary>
        public int ArchivierenIntern()
        {
            int iBar = _SystemContext.Resources.ProgressInfo.Start(2, 0, this.ItemCollection.Count, string.Format("Verarbeite Stapel '{0}'", Name), false);
            int nRet = 0;
            StringBuilder sb = null;
            int nDocCnt = 0;
            if (!SuppressMessageBox)
            {
                sb = new StringBuilder();
            }

            int nErrCnt = 0;

            for (int i = 0; i < this.ItemCollection.Count; i++)
            {
                IStackItem sti = (IStackItem)ItemCollection[i];
                
                // Documents are counted before archiving, so the summary reports how many
                // documents were processed.
                nDocCnt += sti.ItemCollection.Count;
                try
                {
                    // Suppresses the folder's own message boxes, so only this summary is shown;
                    // the finally block resets the flag to false, not to its earlier value.
                    sti.SuppressMessageBox = true;

                    CFolder oFolder = sti as CFolder;
                    // Items are treated as folders here.
                    nErrCnt += oFolder.ArchivierenIntern();

                    if (!SuspressMessage)
                    {
                        for (int j = 0; j < oFolder.ItemCollection.Count; j++)
                        {
                            CCapUDDocument doc = (CCapUDDocument)oFolder.ItemCollection[j];
                            string msg = doc.GetMessage4LastArcResult();
                            // sb is null when SuppressMessageBox is set, so the messages are
                            // fetched but not kept.
                            if (sb != null)
                                sb.AppendLine(msg);
                        }
                    }

                    // Ordner archiviert, bei Fehler erst
                    // einmal weiter
                    if (_SystemContext.Resources.ProgressInfo.CancelOperation)
                    {
                        // Cancelling stops after the current folder; break runs the finally block
                        // but skips the progress step for that folder.
                        break;
                    }
                }
                finally
                {
                    sti.SuppressMessageBox = false;
                }
                _SystemContext.Resources.ProgressInfo.Step(iBar, -1, sti.Name, true);
            }

            _SystemContext.Resources.ProgressInfo.Stop(iBar);
            if (!SuppressMessageBox)
            {
                // Shows one summary with the document count, the error count and the collected
                // messages.
                _SystemContext.Resources.MessageBox.ShowArcDocResult(nDocCnt, nErrCnt, null, sb == null? "" : sb.ToString());
            }

            return nErrCnt;
        }

   }
}
