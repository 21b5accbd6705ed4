/*
 * Removes items from the stack, runs analysis or data extraction over folders, and rebuilds one
 * folder with its documents, pages and page files from the database. Remove reports a deleted
 * folder only while an update is running, either by queuing a nested folder/document/page event or
 * by raising a stack-modified event at once. Analyse and DataExtraction wrap their folder loops in
 * BeginUpdate/EndUpdate and a progress bar, and stop after the current folder when the progress
 * info signals cancellation. ReloadFolderFromDB reads one flat joined result set ordered by
 * folder, document and page, and builds the object tree by comparing each row's IDs with the
 * previous row's. Pages left without a document file get their document flagged in memory and in
 * the database, and are given an error-page file.
 */
using System;
using System.Collections.Generic;
using Dralalio.Common;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.UACommonDlg;
using common_cs;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Logging;
using static UAManagement.Capture.Stapel;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Der Stapel
    /// </summary>
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Entfernt ein Objekt aus dem Stapel.
        /// </summary>
        /// <param name="item">Das zu entfernende Objekt.</param>
        //===============================================
        internal void Remove(object item)
        {

            // The item leaves the collection before any type check, so a folder is gone from the
            // stack by the time its deletion event is built or raised.
            _collection.Remove(item);//der objektdatenstruktur entfernen

            if (item is CFolder)
            {
                CFolder folder = item as CFolder;

                // Deletion events are produced only while Updating is true; removing a folder
                // outside an update raises nothing here.
                if (Updating)//Haben wir  einen laufenden Update ?
                {
                    // Without suppression a full nested description is built: one
                    // DocChangedEventArgs per document, each carrying one PageChangedEventArgs per
                    // page, all marked DELETED.
                    if (!SuspressMessage) // wenn Löschung nicht abgestellt ist...
                    {
                        // These are write positions into arrays sized from the collection counts,
                        // so each slot is filled once as the loops advance.
                        int iDocPos = 0;
                        int iPagePos = 0;
                        var docCintChanged = new DocChangedEventArgs[folder.ItemCollection.Count];
                        foreach (CCapUDDocument doc in folder.ItemCollection)
                        {
                            // Sized from this document's page count; e.g. a folder with two
                            // documents of 3 and 1 pages gives docCintChanged of length 2, holding
                            // page arrays of length 3 and 1.
                            var pageChanged = new PageChangedEventArgs[doc.ItemCollection.Count];
                            // Reset for each document because every document gets its own page
                            // array starting at index 0.
                            iPagePos = 0;
                            foreach (CPage page in doc.ItemCollection)
                            {
                                // A page is identified by its document's Guid together with the
                                // SYS_ID of its DocFile data.
                                pageChanged[iPagePos] = new PageChangedEventArgs(CONTAINER_ACTION.DELETED, PAGE_ACTION.NONE, doc.Guid, page.DocFile.Data.SYS_ID);
                                iPagePos++;
                            }
                            docCintChanged[iDocPos] = new DocChangedEventArgs(CONTAINER_ACTION.DELETED, doc.Guid, pageChanged);
                            iDocPos++;
                        }
                        FolderChangedEventArgs f_e = new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, (item as CFolder).Guid, docCintChanged);
                        // The complete folder event is handed to AddFolderChangedEventArgsWithLock
                        // instead of being raised here.
                        AddFolderChangedEventArgsWithLock(f_e);
                    }
                    else
                    {
                        // With messages suppressed only the folder Guid is reported, wrapped in a
                        // CONTENT_CHANGED event for this stack and raised at once through
                        // OnStackModified.
                        FolderChangedEventArgs f_e = new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, (item as CFolder).Guid);
                        StackChangedEventArgs stack_E = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid, f_e);
                        OnStackModified(stack_E);
                    }

                }
            }
            else if (item is CCapUDDocument)
            {
                DocChangedEventArgs d_e = new DocChangedEventArgs(CONTAINER_ACTION.DELETED, (item as CCapUDDocument).Guid);
                d_e = new DocChangedEventArgs(CONTAINER_ACTION.DELETED, (item as CCapUDDocument).Guid);
            }
        }
        /// <summary>
        /// Startet die Analyse eines ganzen Ordners
        /// </summary>
        //====================================
        public void Analyse(CFolder[] folders)
        {
            // A null array returns before BeginUpdate, so no EndUpdate is owed on this path.
            if (folders == null) return;

            // Paired with EndUpdate on both exits below: the cancelled template dialog and the
            // normal end after the loop.
            this.BeginUpdate();

            // Progress range runs from 0 to the number of folders; the returned handle is needed
            // for every Step and Stop call that follows.
            int iProgessBar = _SystemContext.Resources.ProgressInfo.Start(2, 0, folders.Length, "Verarbeite Mappe ", false);

            // Set to null just before the switch, so for KVK stacks the template dialog opens on
            // every call.
            KVK_VORLAGE pKvkVorlageDaten = null;

            // KVK14 and KVK08 stacks need a template chosen once before any folder is processed;
            // other stack types go straight to the loop.
            switch (StackType)
            {
                case StackTypes.KVK14:
                case StackTypes.KVK08:
                    {
                        if ((pKvkVorlageDaten == null))
                        {
                            KVKVorlageDlg pKVKVorlageDlg = new KVKVorlageDlg(SystemContext.Data.DBContext.ConnStrUD);
                            DialogResult pEingabeErgebnis = pKVKVorlageDlg.ShowDialog();
                            // Any result other than OK aborts the whole run: the progress bar is
                            // stopped and the update ended before returning, so no folder is
                            // analysed.
                            if ((pEingabeErgebnis != DialogResult.OK))
                            {
                                _SystemContext.Resources.ProgressInfo.Stop(iProgessBar);
                                this.EndUpdate();
                                return;
                            }
                            // The one chosen template is passed to every folder in the loop below.
                            pKvkVorlageDaten = pKVKVorlageDlg.Result;
                        }
                    }
                    break;
            }

            foreach (CFolder item in folders)
            {
                // The folder name is shown on the progress bar before that folder is processed.
                _SystemContext.Resources.ProgressInfo.Step(iProgessBar, -1, item.Name, true);
                // Same stack-type split as above: KVK stacks analyse with the template, all other
                // types call the folder's plain Analyse.
                switch (StackType)
                {
                    case StackTypes.KVK14:
                    case StackTypes.KVK08:
                        {
                            item.AnalyseKVK(pKvkVorlageDaten);
                        } break;
                    default: { item.Analyse(); } break;
                }
                // Checked after each folder, so the folder in progress always finishes before the
                // loop stops.
                if (SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    // The cancel flag is cleared only when this bar's handle is 0; with any other
                    // handle it stays set after the loop breaks.
                    if (iProgessBar == 0) _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                    break;
                }
            }
            // Runs after both full completion and cancellation, closing the bracket opened by
            // BeginUpdate.
            _SystemContext.Resources.ProgressInfo.Stop(iProgessBar);
            this.EndUpdate();
        }
        /// <summary>
        /// Analyse des Dokumentes wird angestossen.
        /// </summary>
        //====================================
        public void Analyse()
        {
            // Items are collected from last to first, so folders are analysed in reverse
            // collection order; e.g. items A, B, C are passed as [C, B, A].
            List<CFolder> mappenListe = new List<CFolder>();
            for (int i = ItemCollection.Count - 1; i >= 0; i--)
            {
                mappenListe.Add(ItemCollection[i] as CFolder);
            }
            Analyse(mappenListe.ToArray());
        }
        /// <summary>
        /// Startet die DE für alle Hefte im Stapel
        /// </summary>
        //====================================
        public void DataExtraction()
        {

            // Same reverse collection as in Analyse(); e.g. items A, B, C are extracted in the
            // order C, B, A by the private overload.
            List<CFolder> mappenListe = new List<CFolder>();
            for (int i = ItemCollection.Count - 1; i >= 0; i--)
            {
                mappenListe.Add(ItemCollection[i] as CFolder);
            }
            DataExtraction(mappenListe.ToArray());
        }
        /// <summary>
        /// Startet die DE für die übergebenen Mappen-Objekte
        /// </summary>
        /// <param name="folders"></param>
        //====================================
        private void DataExtraction(CFolder[] folders)
        {
            // A null array returns before BeginUpdate, so the update bracket is never half opened.
            if (folders == null) return;

            this.BeginUpdate();
            // Same update and progress bracket as in Analyse, but with no template step; every
            // stack type runs the folder's DataExtraction.
            int iProgessBar = _SystemContext.Resources.ProgressInfo.Start(2, 0, folders.Length, "Verarbeite Mappe", false);
            foreach (CFolder item in folders)
            {
                _SystemContext.Resources.ProgressInfo.Step(iProgessBar, -1, item.Name, true);
                item.DataExtraction();
                // Checked after each folder; the loop always stops on cancel, but only with handle
                // 0 is the flag reset and the user told that extraction was cancelled.
                if (SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    if (iProgessBar == 0)
                    {
                        _SystemContext.Resources.ProgressInfo.CancelOperation = false;
                        _SystemContext.Resources.MessageBox.Show("Die Datenextraktion wurde abgebrochen.", "Datenextraktion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;
                }
            }
            _SystemContext.Resources.ProgressInfo.Stop(iProgessBar);
            this.EndUpdate();
        }
        /// <summary>
        /// Fügt das Objekt an einer bestimmten Position ein.
        /// </summary>
        /// <param name="pos">Die Position im Stapel.</param>
        /// <param name="item">Das einzufügende Objekt.</param>
        //====================================
        private void InsertAt(int pos, object item)
        {
            // pos counts from 1: when the collection holds at least pos items the item goes to
            // index pos - 1, otherwise it is appended. E.g. with Count 3, pos 2 inserts at index
            // 1, pos 3 at index 2, and pos 4 appends at index 3.
            if (_collection.Count >= pos)
                _collection.Insert(pos - 1, item);
            else
                _collection.Add(item);
        }
        /// <summary>
        /// Lädt eine Mappe aus der Datenbank neu.
        /// </summary>
        //====================================
        public CFolder ReloadFolderFromDB(string strFolderUID)
        {
            // The query yields one row per file of each page, repeating the folder and document
            // columns on each row; LEFT JOINs keep a folder without documents and a document
            // without pages, with nulls on the missing side. The ORDER BY keeps rows of one
            // folder, document and page together, which the read loop relies on to spot a new
            // object by an ID change. The single ? selects one folder ID.
            string sqlText =
                "select " +
                "SYS_MAPPEN.ID as MAPPEN_ID\r\n                " +
                ",SYS_MAPPEN.STAPEL_ID as MAPPEN_STAPEL_ID \r\n                " +
                ",SYS_MAPPEN.NAME as MAPPEN_NAME\r\n                " +
                ",SYS_MAPPEN.POS as MAPPEN_POS\r\n                " +
                ",SYS_MAPPEN.ERSTELLT as MAPPE_ERSTELLT\r\n                " +
                ",SYS_MAPPEN.ERSTELLER as MAPPEN_ERSTELLER\r\n                " +
                ",SYS_MAPPEN.FOLDERTYPE as MAPPEN_TYPE\r\n" +
                $", SYS_MAPPEN.WORKING_JOB_ID as MAPPEN_WORKING_JOB_ID\r\n                " +
                $",SYS_MAPPEN.INFO as MAPPEN_INFO\r\n                " +
                $",SYS_DMS_HEFT.ID as HEFT_ID\r\n                " +
                $",SYS_DMS_HEFT.STAPEL_ID as HEFT_STAPEL_ID\r\n                " +
                $",SYS_DMS_HEFT.MAPPEN_ID as HEFT_MAPPEN_ID\r\n                " +
                $",SYS_DMS_HEFT.NAME as HEFT_NAME\r\n                " +
                $",SYS_DMS_HEFT.POS as HEFT_POS\r\n                " +
                $",SYS_DMS_HEFT.STAT_ARC as HEFT_STAT_ARC\r\n                " +
                $",SYS_DMS_HEFT.STAT_EXP_FIBU as HEFT_STAT_EXP_FIBU\r\n                " +
                $",SYS_DMS_HEFT.STAT_EXP_DMS as HEFT_STAT_EXP_DMS\r\n                " +
                $",SYS_DMS_HEFT.STAT_GESP as HEFT_STAT_GESP\r\n                " +
                $",SYS_DMS_HEFT.FROM_MULTITIFF as HEFT_FROM_MULTITIFF\r\n                " +
                $",SYS_DMS_HEFT.HAS_ALL_DATA as HEFT_HAS_ALL_DATA\r\n                " +
                $",SYS_DMS_HEFT.ERSTELLT as HEFT_ERSTELLT\r\n                " +
                $",SYS_DMS_HEFT.ERSTELLER as HEFT_ERSTELLER\r\n                " +
                $",SYS_DMS_HEFT.ERROR_FLAG as HEFT_ERROR_FLAG\r\n                " +
                $",SYS_DMS_HEFT.SIGNAL_STATE as HEFT_SIGNAL_STATE\r\n                " +
                $",SYS_DMS_HEFT.ARCHIVID as HEFT_ARCHIVID\r\n                " +
                $",SYS_DMS_HEFT.ZIELARO as HEFT_ZIELARO\r\n                " +
                $",SYS_DMS_HEFT.PROJEKTNR as HEFT_PROJEKTNR\r\n                " +
                $",SYS_DMS_HEFT.READ_ONLY as HEFT_READ_ONLY\r\n                " +
                $",SYS_DMS_HEFT.DOCFIX as HEFT_DOCFIX\r\n                " +
                $",SYS_DMS_HEFT.SEPA_STATE as HEFT_SEPA_STATE\r\n                " +
                $",SYS_DMS_HEFT.WF_BEGIN_ARCHIVID as HEFT_WF_BEGIN_ARCHIVID\r\n                " +
                $",SYS_DMS_HEFT.WF_END_ARCHIVID as HEFT_WF_END_ARCHIVID\r\n                " +
                $",SYS_DMS_HEFT.WORKING_JOB_ID as HEFT_WORKING_JOB_ID\r\n                " +
                $",SYS_DMS_HEFT.WF_HAS_USERNOTE as HEFT_WF_HAS_USERNOTE\r\n                " +
                $",SYS_DMS_HEFT.GMI_UID as HEFT_GMI_GUID                \r\n                " +
                $",SYS_DMS_HEFT.RG_ART as HEFT_ART\r\n                " +
                $",scd.PREDECESSOR as HEFT_HAS_CHAIN\r\n                " +
                $",kosit.COUNT_ERRORS as KERR\r\n                " +
                $",kosit.COUNT_WARNINGS as KWARN\r\n                " +
                $",xranno.DOC_UID as HEFT_HAS_ERANNO\r\n                " +
                $", SYS_DMS_PAGES.SYS_ID as PAGE_ID\r\n                " +
                $",SYS_DMS_PAGES.HEFT_ID as DOC_HEFT_ID\r\n                " +
                $",SYS_DMS_PAGES.POS as POS\r\n   " +
                $",SYS_DMS_PAGES.ORGINAL as DOC_ORIGINID  \r\n                " +
                $",SYS_DMS_DOC.SYS_ID as DOC_SYS_ID\r\n                " +
                $",SYS_DMS_DOC.VERSION as DOC_VERSION\r\n                " +
                $",SYS_DMS_DOC.ARO as DOC_ARO\r\n                " +
                $",SYS_DMS_DOC.SEG as DOC_SEG\r\n                " +
                $",SYS_DMS_DOC.OFFS as DOC_OFFS\r\n                " +
                $",SYS_DMS_DOC.ART as DOC_ART\r\n                " +
                $",SYS_DMS_DOC.LO_ID as DOC_LO_ID\r\n                " +
                $",SYS_DMS_DOC.DATEINAME as DOC_DATEINAME\r\n                " +
                $",SYS_DMS_DOC.MD5 as DOC_MD5\r\n                " +
                $",SYS_DMS_DOC.EXTENSION as DOC_EXTENSION\r\n                " +
                $",SYS_DMS_DOC.ERSTELLT as DOC_ERSTELLT\r\n                " +
                $",SYS_DMS_DOC.FILESIZE as DOC_FILESIZE\r\n                " +
                $",SYS_DMS_DOC.ERSTELLER as DOC_ERSTELLER\r\n                " +
                $",SYS_DMS_DOC.PAGE_ID as DOC_PAGE_ID " +
                $"\r\n                ,SYS_LAGERORTE.LO_ID as LO_LO_ID\r\n                " +
                $",SYS_LAGERORTE.PATH as LO_PATH\r\n                " +
                $",SYS_LAGERORTE.NAME as LO_NAME\r\n                " +
                $",SYS_LAGERORTE.SEGSIZE as LO_SEGSIZE\r\n                " +
                $",SYS_LAGERORTE.LO_ART_ID as LO_LO_ART_ID\r\n                " +
                $",SYS_LAGERORTE.ZUS_INFO1 as LO_ZUS_INFO1\r\n                " +
                $",SYS_LO_ART.SYS_ID\r\n                " +
                $",SYS_LO_ART.NAME as LO_ART_NAME\r\n                " +
                $",SYS_LO_ART.BESCHREIBUNG as LO_ART_BESCHREIBUNG\r\n                " +
                $",SYS_LO_ART.PATH as LO_ART_PATH\r\n                " +
                $",SYS_LO_ART.Kuerzel as LO_ART_KUERZEL\r\n                " +
                $",SYS_LO_ART.PWD as LO_ART_PWD\r\n     " +
                $"           ,SYS_LO_ART.IP as LO_ART_IP\r\n                " +
                $",SYS_LO_ART.PORT as LO_ART_PORT\r\n                " +
                $",SYS_LO_ART.BINDING as LO_ART_BINDING\r\n                " +
                $",SYS_LO_ART.TYP as LO_ART_TYP\r\n                " +
                $",SYS_LO_ART.Archiv as LO_ART_ARCHIV\r\n                " +
                $",SYS_LO_ART.MODUL as LO_ART_MODUL\r\n                " +
                $"from SYS_MAPPEN\t\r\n                " +
                $"LEFT JOIN SYS_DMS_HEFT ON SYS_MAPPEN.ID = SYS_DMS_HEFT.MAPPEN_ID\r\n                " +
                $"LEFT JOIN SYS_DMS_PAGES ON SYS_DMS_HEFT.ID = SYS_DMS_PAGES.HEFT_ID\r\n                " +
                $"LEFT JOIN SYS_DMS_DOC ON SYS_DMS_PAGES.SYS_ID = SYS_DMS_DOC.PAGE_ID\r\n                " +
                $"LEFT JOIN SYS_LAGERORTE ON SYS_DMS_DOC.LO_ID = SYS_LAGERORTE.LO_ID\r\n                " +
                $"LEFT JOIN SYS_LO_ART ON SYS_LAGERORTE.LO_ART_ID = SYS_LO_ART.SYS_ID " +
                $"\r\n                " +
                $"LEFT JOIN (select distinct  PREDECESSOR from SYS_CHAIN_DOCUMENTS ) as scd on (SYS_DMS_HEFT.ID = scd.PREDECESSOR)\r\n                " +
                $"left join SYS_KOSIT_VALIDATION_INDEX as kosit on (SYS_DMS_HEFT.ID = kosit.HEFT_ID)\r\n                " +
                $"left join (SELECT DISTINCT SYS_XRECH_POSITIONS.UID AS DOC_UID FROM SYS_XRECH_ANNO INNER JOIN SYS_XRECH_POSITIONS ON (SYS_XRECH_ANNO.X_RECH_POSITION_ID   = SYS_XRECH_POSITIONS.ID)) as xranno on (xranno.DOC_UID = SYS_DMS_HEFT.ID )" +

                $"\r\n                " +
                $"WHERE SYS_MAPPEN.ID = ? " +
                $" ORDER BY SYS_MAPPEN.POS, SYS_MAPPEN.ID, SYS_DMS_HEFT.POS, SYS_DMS_PAGES.POS, SYS_DMS_HEFT.ID, SYS_DMS_PAGES.SYS_ID;";

            // A failure to open is rethrown as a generic exception with a fixed message, so the
            // original cause is not passed on.
            OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
            try
            {
                myConnection.Open();
            }
            catch (Exception)
            {
                throw new Exception("StackManager : \n\nKonnte Verbindung zur Datenbank nicht herstellen.");
            }
            OdbcCommand myCommand = null;
            OdbcDataReader dataReader = null;
            try
            {
                myCommand = new OdbcCommand(sqlText, myConnection);
                // ODBC parameters are positional, so the name is empty; a null UID is sent as an
                // empty string.
                myCommand.Parameters.AddWithValue("", strFolderUID ?? string.Empty);
                dataReader = myCommand.ExecuteReader();
            }
            catch (Exception exc)
            {
                // Any error while building or executing the command is rethrown with the full text
                // of the original exception.
                throw new Exception("CStack::ReloadStack : \n\n" + exc.ToString());
            }

            // Each holds the ID seen on the previous row at its level; a new folder, document or
            // page is created only when the current row's ID differs from it.
            string currFolderGuid = "";
            string currDocGuid = "";
            string currPageGuid = "";

            CFolder currFolder = null;
            CCapUDDocument currDoc = null;
            // lastDoc and currPage carry over between rows so that the previous page can still be
            // checked, and its owning document flagged, once the next page begins.
            CCapUDDocument lastDoc = null;
            CPage currPage = null;
            // Created only when the first broken page is found; it stays null when every page has
            // a document file.
            List<CPage> lsBrokenPages = null;
            // Each row is handled top-down: folder, document, page, then file, so the objects a
            // row refers to exist before its file is attached.
            while (dataReader.Read())
            {
                //neue Mappe
                if (currFolderGuid != dataReader["MAPPEN_ID"].ToString() && !string.IsNullOrEmpty(dataReader["MAPPEN_ID"].ToString()) &&
                    !string.IsNullOrEmpty(dataReader["MAPPEN_STAPEL_ID"].ToString()))
                {
                    // Needs non-empty MAPPEN_ID and MAPPEN_STAPEL_ID; a non-numeric position falls
                    // back to Count + 1, e.g. a stack holding 4 items places the folder at 5.
                    int tempInt = 1;
                    if (!int.TryParse(dataReader["MAPPEN_POS"].ToString(), out tempInt))
                        tempInt = ItemCollection.Count + 1;
                    currFolder = new CFolder(dataReader["MAPPEN_ID"].ToString(),
                                             dataReader["MAPPEN_NAME"].ToString(),
                                             dataReader["MAPPEN_STAPEL_ID"].ToString(),
                                             tempInt,
                                             this, Modul);
                    currFolder.AutoOCR = AutoOCR;
                    currFolder.AutoAnalyse = AutoAnalyse;
                    currFolder.Ersteller = dataReader["MAPPEN_ERSTELLER"].ToString();
                    // Enum.Parse throws when the stored type text is empty or names no FolderTypes
                    // member, which aborts the whole reload.
                    currFolder.FolderType = (UAManagement.FolderTypes)
                        Enum.Parse(typeof(UAManagement.FolderTypes), dataReader["MAPPEN_TYPE"].ToString());
                    currFolder.WORKING_JOB_ID = dataReader["MAPPEN_WORKING_JOB_ID"].ToString();
                    currFolder.INFO = dataReader["MAPPEN_INFO"].ToString();
                    this.Add(currFolder, true);
                }
                currFolderGuid = dataReader["MAPPEN_ID"].ToString();
                string heftGuid = dataReader["HEFT_ID"].ToString();
                //neues Dokument
                if (currDocGuid != dataReader["HEFT_ID"].ToString() && !string.IsNullOrEmpty(dataReader["HEFT_ID"].ToString()) &&
                    !string.IsNullOrEmpty(dataReader["MAPPEN_STAPEL_ID"].ToString()))
                {
                    CDocumentData docData = new CDocumentData();
                    docData.ARCHIVID = dataReader["HEFT_ARCHIVID"].ToString();
                    // On a failed parse TryParse sets the out value to 0, so null or non-numeric
                    // integer columns become 0 below.
                    int tempINT = 0;
                    int.TryParse(dataReader["HEFT_ERROR_FLAG"].ToString(), out tempINT);
                    docData.ERROR_FLAG = tempINT;
                    docData.ERSTELLER = dataReader["HEFT_ERSTELLER"].ToString();
                    object testDate = dataReader["HEFT_ERSTELLT"];
                    DateTime tempDT;
                    // ERSTELLT is assigned only when the value parses as a date; otherwise the
                    // field keeps its default.
                    if (DateTime.TryParse(testDate.ToString(), out tempDT))
                        docData.ERSTELLT = tempDT;
                    int tempInt1 = 0;
                    int.TryParse(dataReader["HEFT_FROM_MULTITIFF"].ToString(), out tempInt1);
                    docData.FROM_MULTITIFF = tempInt1;
                    int.TryParse(dataReader["HEFT_HAS_ALL_DATA"].ToString(), out tempINT);
                    docData.HAS_ALL_DATA = tempINT;
                    docData.ID = dataReader["HEFT_ID"].ToString();
                    // currFolder is already set here because the first row of the single requested
                    // folder passes the folder block above.
                    docData.MAPPEN_ID = currFolder.Guid;
                    docData.NAME = dataReader["HEFT_NAME"].ToString();
                    int.TryParse(dataReader["HEFT_POS"].ToString(), out tempINT);
                    docData.POS = tempINT;
                    int.TryParse(dataReader["HEFT_SIGNAL_STATE"].ToString(), out tempINT);
                    docData.SIGNAL_STATE = tempINT;
                    docData.STAPEL_ID = this.Guid;
                    int tempInt2 = 0;
                    int.TryParse(dataReader["HEFT_STAT_ARC"].ToString(), out tempInt2);
                    docData.STAT_ARC = tempInt2;//BOOL
                    int.TryParse(dataReader["HEFT_STAT_EXP_DMS"].ToString(), out tempInt2);
                    docData.STAT_EXP_DMS = tempInt2;//Integer
                    int.TryParse(dataReader["HEFT_STAT_EXP_FIBU"].ToString(), out tempInt2);
                    docData.STAT_EXP_FIBU = tempInt2;//Integer
                    int.TryParse(dataReader["HEFT_STAT_GESP"].ToString(), out tempInt2);
                    docData.STAT_GESP = tempInt2;//integer
                    docData.ZIELARO = dataReader["HEFT_ZIELARO"].ToString();
                    // True only when the column text is exactly "1"; null, "0" or any other text
                    // gives false.
                    docData.READ_ONLY = (dataReader["HEFT_READ_ONLY"].ToString().Equals("1") || false) ? true : false;
                    docData.DOCFIX = (dataReader["HEFT_DOCFIX"].ToString().Equals("1") || false) ? true : false;
                    int.TryParse(dataReader["HEFT_SEPA_STATE"].ToString(), out tempInt2);
                    docData.SEPA_STATE = tempInt2;
                    docData.WF_BEGIN_ARCHIVID = dataReader["HEFT_WF_BEGIN_ARCHIVID"].ToString();
                    docData.WF_END_ARCHIVID = dataReader["HEFT_WF_END_ARCHIVID"].ToString();
                    docData.WORKING_JOB_ID = dataReader["HEFT_WORKING_JOB_ID"].ToString();
                    // Only whether the joined column is null matters: HAS_CHAIN is true when the
                    // document ID appears as a PREDECESSOR in SYS_CHAIN_DOCUMENTS, HAS_ERANNO when
                    // an annotated position's UID equals the document ID.
                    docData.HAS_CHAIN = !dataReader.IsDBNull(dataReader.GetOrdinal("HEFT_HAS_CHAIN"));
                    docData.HAS_ERANNO = !dataReader.IsDBNull(dataReader.GetOrdinal("HEFT_HAS_ERANNO"));
                    // Null gives false; otherwise the value must be a boxed int for the cast to
                    // succeed, and only 1 gives true.
                    docData.WF_HAS_USERNOTE = (dataReader["HEFT_WF_HAS_USERNOTE"] == DBNull.Value ? 0 : ((int)dataReader["HEFT_WF_HAS_USERNOTE"] == 1 ? 1 : 0)) == 1 ? true : false;

                    int.TryParse(dataReader["HEFT_GMI_GUID"].ToString(), out tempInt2);
                    docData.GMI_UID = tempInt2;
                    // A null ART falls back to 0; as with the Kosit counts below, a non-null value
                    // must be a boxed int for the direct cast.
                    docData.ART = (DocContainerArt)(dataReader["HEFT_ART"] == DBNull.Value ? 0 : (int)dataReader["HEFT_ART"]);

                    // The Kosit counts are set only when a validation row exists for the document;
                    // otherwise CDocumentData's defaults remain.
                    if (!(dataReader["KERR"] == DBNull.Value)) docData.KositCountErr = (int)dataReader["KERR"];
                    if (!(dataReader["KWARN"] == DBNull.Value)) docData.KositCountWarn = (int)dataReader["KWARN"];

                    //Prüfung Readonly derHefte 
                    if (docData.READ_ONLY == false && !string.IsNullOrEmpty(docData.ZIELARO))
                    {
                        if (Modul == UniarchModul.CAP)
                        {
                            if (!UAManagement.Helpers.CHelpFunctions.ContainsKeyNonCasesensitive(_UserContext.Data.UserAccessibleCapAROs, docData.ZIELARO))
                            {
                                docData.STAT_GESP = 1; //als gespeichert markieren
                                docData.READ_ONLY = true; //das Dokument sperren
                            }
                        }
                    }
                    // Built after the access check so the document receives the adjusted STAT_GESP
                    // and READ_ONLY values.
                    currDoc = new CCapUDDocument(docData, (IStackItem)currFolder, Modul, AutoOCR, AutoAnalyse);
                    //Update der Zielmappe im index.mif wegen damals fehlerhafter Umbenennungen

                    UADocIndex IndexXMP = new UADocIndex();
                    // The index record is loaded per document, and when its internal folder name
                    // differs from ZielARO it is overwritten and saved, so a reload can write to
                    // the database.
                    IndexXMP.LoadFromDB(_SystemContext, heftGuid);

                    if (!currDoc.ZielARO.Equals(IndexXMP.FolderNameIntern))
                    {
                        IndexXMP.FolderNameIntern = currDoc.ZielARO;
                        IndexXMP.SaveToDB(_SystemContext);
                    }

                    try
                    {
                        // HEFT_ERSTELLT doubles as the modify date, falling back to now when it
                        // does not parse; any exception in this block is swallowed.
                        DateTime tempDate = DateTime.Now;
                        if (DateTime.TryParse(dataReader["HEFT_ERSTELLT"].ToString(), out tempDate))
                            currDoc.ModifyDate = tempDate;
                        else
                            currDoc.ModifyDate = DateTime.Now;
                    }
                    catch (Exception) { }
                    // Cleared so the first page of a new document always counts as new, even if
                    // its ID matched the last page seen.
                    currPageGuid = "";
                    currFolder.Add(currDoc, true);
                }
                currDocGuid = dataReader["HEFT_ID"].ToString();
                //neue Page

                if (currPageGuid != dataReader["DOC_PAGE_ID"].ToString() && !string.IsNullOrEmpty(dataReader["DOC_PAGE_ID"].ToString()) &&
                    !string.IsNullOrEmpty(dataReader["MAPPEN_STAPEL_ID"].ToString()))
                {
                    CPageData pageData = new CPageData();
                    int tempInt3 = -1;
                    // A non-numeric page position aborts the whole reload with an exception naming
                    // the POS value and the document ID.
                    bool bl = int.TryParse(dataReader["POS"].ToString(), out tempInt3);
                    if (!bl) throw new Exception(string.Format("Fehler beim Initialisieren von der Seitenreihenfolge.\n\nPageId : {0}\nHeftId : {1}",
                        dataReader["POS"].ToString(), dataReader["HEFT_ID"].ToString()));
                    pageData.POS = tempInt3;
                    pageData.HEFT_ID = dataReader["HEFT_ID"].ToString();
                    pageData.SYS_ID = dataReader["PAGE_ID"].ToString();
                    currPageGuid = dataReader["PAGE_ID"].ToString();
                    pageData.ORGINAL = dataReader["DOC_ORIGINID"].ToString();

                    // Only when the next page starts are all rows of the previous page read, so
                    // this is where a missing DocFile (no DOC_ART 0 row) is noticed; the page's
                    // document gets ERROR_FLAG 1 and the page is queued.
                    if (currPage != null && currPage?.DocFile == null)
                    {
                        lastDoc.ERROR_FLAG = 1;
                        if (lsBrokenPages == null) lsBrokenPages = new List<CPage>();
                        lsBrokenPages.Add(currPage);
                    }

                    currPage = new CPage(_SystemContext.Data.GetBaseSystemContext(), pageData);
                    currDoc.Add(currPage, true);
                    // Records the owner of currPage, because by the time that page is checked
                    // currDoc may already point at a new document.
                    lastDoc = currDoc;
                }
                //Page-Dateien

                if (!string.IsNullOrEmpty(dataReader["DOC_PAGE_ID"].ToString()) &&
                    !string.IsNullOrEmpty(dataReader["MAPPEN_STAPEL_ID"].ToString()))
                {
                    if (!string.IsNullOrEmpty(dataReader["POS"].ToString()))
                    {
                        if (!string.IsNullOrEmpty(dataReader["DOC_ART"].ToString()))
                        {
                            // DOC_ART selects which file slot of the page is filled; values
                            // outside 0 to 4 are ignored, and non-numeric text makes
                            // Convert.ToInt16 throw.
                            switch (Convert.ToInt16(dataReader["DOC_ART"].ToString()))
                            {
                                case 0: //DOC_FILE
                                    {
                                        CFileItemData doc_fileData = new CFileItemData();
                                        // SYS_ID is set from DOC_PAGE_ID and then overwritten
                                        // three lines below by DOC_SYS_ID, so the file's own ID is
                                        // what remains.
                                        doc_fileData.SYS_ID = dataReader["DOC_PAGE_ID"].ToString();
                                        doc_fileData.DATEINAME = dataReader["DOC_DATEINAME"].ToString();
                                        doc_fileData.MD5 = dataReader["DOC_MD5"].ToString();
                                        doc_fileData.SYS_ID = dataReader["DOC_SYS_ID"].ToString();
                                        doc_fileData.EXTENSION = dataReader["DOC_EXTENSION"].ToString();
                                        // The direct cast needs a non-null DOC_ERSTELLT; cases 0,
                                        // 1, 2 and 4 rely on it, the thumbnail case does not read
                                        // it.
                                        doc_fileData.ERSTELLT = (DateTime)dataReader["DOC_ERSTELLT"];
                                        doc_fileData.ART = (int)DOK_ART.ART_DOC_FILE;
                                        int tempInt5 = 0;
                                        // A size that does not parse is stored as 0; the R_DATA
                                        // and annotation cases set no FILESIZE at all.
                                        bool bl = int.TryParse(dataReader["DOC_FILESIZE"].ToString(), out tempInt5);
                                        if (!bl) doc_fileData.FILESIZE = 0;
                                        else doc_fileData.FILESIZE = tempInt5;
                                        doc_fileData.ERSTELLER = dataReader["DOC_ERSTELLER"].ToString();
                                        currPage.DocFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), doc_fileData);
                                    } break;
                                case 1: //TEXT_FILE
                                    {
                                        CFileItemData text_fileData = new CFileItemData();
                                        text_fileData.DATEINAME = dataReader["DOC_DATEINAME"].ToString();
                                        text_fileData.MD5 = dataReader["DOC_MD5"].ToString();
                                        text_fileData.SYS_ID = dataReader["DOC_SYS_ID"].ToString();
                                        text_fileData.EXTENSION = dataReader["DOC_EXTENSION"].ToString();
                                        text_fileData.ART = (int)DOK_ART.ART_OCR_TEXT;
                                        text_fileData.ERSTELLT = (DateTime)dataReader["DOC_ERSTELLT"];
                                        int tempInt4 = 0;
                                        bool bl = int.TryParse(dataReader["DOC_FILESIZE"].ToString(), out tempInt4);
                                        if (!bl) text_fileData.FILESIZE = 0;
                                        else text_fileData.FILESIZE = tempInt4;
                                        text_fileData.ERSTELLER = dataReader["DOC_ERSTELLER"].ToString();
                                        currPage.FullTextFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), text_fileData);
                                    } break;
                                case 2: //R_DATA
                                    {
                                        CFileItemData rdata_fileData = new CFileItemData();
                                        rdata_fileData.DATEINAME = dataReader["DOC_DATEINAME"].ToString();
                                        rdata_fileData.MD5 = dataReader["DOC_MD5"].ToString();
                                        rdata_fileData.SYS_ID = dataReader["DOC_SYS_ID"].ToString();
                                        rdata_fileData.EXTENSION = dataReader["DOC_EXTENSION"].ToString();
                                        rdata_fileData.ERSTELLT = (DateTime)dataReader["DOC_ERSTELLT"];
                                        rdata_fileData.ERSTELLER = dataReader["DOC_ERSTELLER"].ToString();
                                        rdata_fileData.ART = (int)DOK_ART.ART_R_DATA;
                                        currPage.RDataFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), rdata_fileData);
                                    } break;
                                case 3: //THUMB_FILE
                                    {
                                        CFileItemData thumb_fileData = new CFileItemData();
                                        thumb_fileData.DATEINAME = dataReader["DOC_DATEINAME"].ToString();
                                        thumb_fileData.MD5 = dataReader["DOC_MD5"].ToString();
                                        thumb_fileData.SYS_ID = dataReader["DOC_SYS_ID"].ToString();
                                        thumb_fileData.EXTENSION = dataReader["DOC_EXTENSION"].ToString();
                                        int tempInt4 = 0;
                                        bool bl = int.TryParse(dataReader["DOC_FILESIZE"].ToString(), out tempInt4);
                                        if (!bl) thumb_fileData.FILESIZE = 0;
                                        else thumb_fileData.FILESIZE = tempInt4;
                                        thumb_fileData.ART = (int)DOK_ART.ART_THUMB;
                                        thumb_fileData.ERSTELLER = dataReader["DOC_ERSTELLER"].ToString();
                                        currPage.ThumbFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), thumb_fileData);
                                    } break;
                                case 4: //ANNO_FILE
                                    {
                                        CFileItemData anno_fileData = new CFileItemData();
                                        anno_fileData.DATEINAME = dataReader["DOC_DATEINAME"].ToString();
                                        anno_fileData.MD5 = dataReader["DOC_MD5"].ToString();
                                        anno_fileData.SYS_ID = dataReader["DOC_SYS_ID"].ToString();
                                        anno_fileData.EXTENSION = dataReader["DOC_EXTENSION"].ToString();
                                        anno_fileData.ART = (int)DOK_ART.ART_ANNO;
                                        anno_fileData.ERSTELLT = (DateTime)dataReader["DOC_ERSTELLT"];
                                        anno_fileData.ERSTELLER = dataReader["DOC_ERSTELLER"].ToString();
                                        currPage.AnnoFile = new CFileItem(_SystemContext.Data.GetBaseSystemContext(), anno_fileData);
                                    } break;
                            }
                        }
                    }
                }
                // Set on every row, to empty when the row has no file, so the next row with a file
                // always differs and starts a page.
                currPageGuid = dataReader["DOC_PAGE_ID"].ToString();


            }

            //die letzte Seite wurde noch nicht geprüft
            if (currPage != null && currPage?.DocFile == null)
            {
                lastDoc.ERROR_FLAG = 1;
                if (lsBrokenPages == null) lsBrokenPages = new List<CPage>();
                lsBrokenPages.Add(currPage);
            }


            // The reader and connection are closed before a second connection is opened for the
            // repair updates.
            dataReader.Close();
            myConnection.Close();

            //Fehlerhaft Heften zurücksetzen
            if (lsBrokenPages?.Count > 0)
            {
                // Each broken page's document gets ERROR_FLAG 1 in SYS_DMS_HEFT, a log entry, and
                // an error-page file as its document file. Failures are swallowed per page, so one
                // failing page does not stop the rest, but it does skip that page's log and file.
                using (OdbcConnection myConnection1 = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection1.Open();
                    foreach (CPage page in lsBrokenPages)
                    {
                        try
                        {
                            string sqlString1 = "update SYS_DMS_HEFT set ERROR_FLAG =? where ID=?";
                            using (OdbcCommand myCommand1 = new OdbcCommand(sqlString1, myConnection1))
                            {
                                // Parameters bind in order of the ? marks: first ERROR_FLAG, then
                                // the document ID.
                                myCommand1.Parameters.AddWithValue("", 1); //ERROR_FLAG
                                myCommand1.Parameters.AddWithValue("", page.Data.HEFT_ID);   //ID
                                myCommand1.ExecuteNonQuery();
                            }
                            StackManager.LogMsg($"Bei der Visualisierung der Heftung mit ID: {page.Data.HEFT_ID} wurde das Fehlen der darzustellenden Seite mit ID: {page.Data.SYS_ID} festgestellt!", LogEntryType.Error);
                            page.AddFileItem(CPage.GetERROR_PAGE_File(), DOK_ART.ART_DOC_FILE, "SU");
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            // Returns the folder built from the rows, or null when no row had non-empty MAPPEN_ID
            // and MAPPEN_STAPEL_ID.
            return currFolder;
        }
    }
}
