/*
 * Merges two or more folders of the stack into one new folder: it checks every given id first,
 * then creates the target folder, moves each document row to it over one ODBC connection, and
 * deletes each source folder whose documents all moved. Change events are gathered while this runs
 * and are only handed to _lstChangedFolder at the end, so that Update and the reload of the new
 * folder see the complete set. BeginUpdate must be balanced by EndUpdate, which the finally block
 * does on every path after it. The nested types below are plain data holders and enums used
 * elsewhere in CStack.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows.Forms;
using Dralalio.Context;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using common_cs;
using Dralalio.Common;
using UAManagement;

namespace Dralalio.UACommonUD
{
    public partial class CStack :
        IStackItem

    {
        #region public Methods

        /// <summary>
        /// Result is false only for the checks before the move, a failed folder creation or an
        /// exception; per-document and per-folder database misses are collected into sReport
        /// instead and leave Result true.
        /// </summary>
        public BoolResult MergeFolder(string[] sArrFolderIds2Merge, string sNewMergeFolderName, out string sReport)
        {
            // The out parameter has to be set before the early returns below; on the exception
            // path it stays empty because the report is only joined at the end.
            sReport = "";
            
            BoolResult res = new BoolResult() { Result = true, Error = null };
            string sActionName = "Die Zusammenführung der Mappen schlug fehl:";


            CFolder newMergedFolder = null;
            // A null array or a single id is rejected before BeginUpdate, so this return needs no
            // EndUpdate.
            if (sArrFolderIds2Merge == null || sArrFolderIds2Merge.Length  < 2)
            {
                res.Result = false;
                res.Error = new CManageError(sActionName + " Die Anzahl der Mappen ist kleiner als 2.");
                return res;
            }

            BeginUpdate();
            SuspressMessage = true;

            // Hier nutzen wir den CONTENT_CHANGED-Event, der per se alle untergeordneten Mappen und Heftungselemente registriert.
            StackChangedEventArgs humpArg = new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, this.Guid);

            // Wir fassen alle ChangedFolder-Event zusammen.
            List<FolderChangedEventArgs> lstMessages = new List<FolderChangedEventArgs>();

            var sErrList = new System.Collections.Generic.List<string>();
		

            try
            {
                // Die Gruppe der zu verschmelzenden Mappen erstellen.
                List<CFolder> lstToMergeFolders = new List<CFolder>();
                // All ids are checked before anything is created, so one unknown id or one scan or
                // assignment folder aborts with no change made; duplicate ids are not filtered and
                // would put the same folder into the list twice.
                for (int k = 0; k < sArrFolderIds2Merge.Length; k++)
				
                {
                    CFolder folder = GetFolderFromID(sArrFolderIds2Merge[k]);
                    if (folder != null)
                    {
                        if (folder.FolderType == FolderTypes.SCAN_MAPPE|| folder.FolderType == FolderTypes.ZUORD_MAPPE)
                        {
                            res.Result = false;
                            res.Error = new CManageError(sActionName + " Die Mappe '" + folder.Name + "' (Guid: " + folder.Guid + " ) ist für den Vorgang unzulässig.");
                            return res;
                        }
                        else
                            lstToMergeFolders.Add(folder);
                    }
                    else
                    {
                        res.Result = false;
                        res.Error = new CManageError("Mappe mit GUID '" + sArrFolderIds2Merge[k] + "' existiert nicht.");
                        return res;
                    }
                }

                // Without a name, the current date and time in the current culture's format is
                // appended to the default name.
                if (string.IsNullOrEmpty(sNewMergeFolderName))
                    sNewMergeFolderName = "Sammelmappe " + DateTime.Now;


                // First we create Mergefolder
                newMergedFolder = new CFolder(null, sNewMergeFolderName, this.Guid, this.ItemCollection.Count,
                                                       this, _modul);
                // The new folder takes the stack's OCR and analysis settings and the current
                // user's abbreviation; it was given ItemCollection.Count as position, i.e. after
                // the existing folders.
                newMergedFolder.AutoOCR = this.AutoOCR;
                newMergedFolder.AutoAnalyse = this.AutoAnalyse;
                newMergedFolder.Ersteller = this._UserContext.Data.StrKuerzel;
               
                // A return of -1 aborts; this return is inside the try, so the finally block still
                // runs EndUpdate.
                if (AddFolder(newMergedFolder, -1) == -1)
                {
                    res.Result = false;
                    res.Error = new CManageError(sActionName + " Die Mappe '" + sNewMergeFolderName + "' konnte nicht erstellt werden.");
                    return res;
                }

                // The CREATED message is queued first so it precedes the content messages of the
                // same merge.
                lstMessages.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CREATED, newMergedFolder.Guid));

                List<string> lstDraggedFromDocs = new List<string>();
                List<Dralalio.Common.DocChangedEventArgs> lstDraggedIntoDocs = null;
                // One connection serves every update and delete; no transaction is opened here, so
                // statements already run stay in the database if a later one throws.
                using (OdbcConnection conn2Use = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn2Use.Open();

                    // k numbers the documents across all source folders, starting at 1: folder A
                    // with 3 documents gets POS 1 to 3, folder B with 2 gets 4 and 5.
                    int k = 0;
                    for (int n = 0; n < lstToMergeFolders.Count; n++)

                    {
                        CFolder folder2Mix = lstToMergeFolders[n];

                        // A source folder is deleted only if every one of its documents moved; a
                        // folder with no documents keeps this true and is deleted directly.
                        bool bAllImagesCouldBedeleted = true;

                        using (OdbcCommand command = new OdbcCommand())
                        {
                            command.Connection = conn2Use;

                            List<Dralalio.Common.DocChangedEventArgs> lstChangedDoc = new List<Dralalio.Common.DocChangedEventArgs>();

                            if (folder2Mix.ItemCollection.Count > 0)
                            {
                                if (lstDraggedIntoDocs == null)
                                    lstDraggedIntoDocs = new List<Dralalio.Common.DocChangedEventArgs>();

                                for (int i = 0; i < folder2Mix.ItemCollection.Count; i++)

                                {
                                    // k is incremented before the update runs, so a failed
                                    // document leaves a gap: if the second of three fails,
                                    // positions 1 and 3 are used.
                                    int newPos = (++k);
                                    CCapUDDocument doc2Mix = folder2Mix.ItemCollection[i] as CCapUDDocument;

                                    // The command is reused, so old parameters must be cleared;
                                    // ODBC binds the ? placeholders by order, which must stay
                                    // MAPPEN_ID, POS, ID.
                                    command.Parameters.Clear();
                                    command.CommandText = "update SYS_DMS_HEFT set MAPPEN_ID = ?, POS = ? where ID = ?";
                                    command.Parameters.AddWithValue("", newMergedFolder.Guid);
                                    command.Parameters.AddWithValue("", newPos);
                                    command.Parameters.AddWithValue("", doc2Mix.Guid);

                                    bool bDocCouldBemoved = true;

                                    try
                                    {
                                        // Zero affected rows means the document row is missing;
                                        // the error is reported and the source folder is kept.
                                        int nRows = command.ExecuteNonQuery();
                                        if (nRows == 0)
                                        {
                                            bDocCouldBemoved = false;
                                            bAllImagesCouldBedeleted = false;

                                            sErrList.Add("Die Heftung mit GUID '" + doc2Mix.Guid + "' wurde im DB nicht gefunden.");
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        bDocCouldBemoved = false;
                                        bAllImagesCouldBedeleted = false;
                                        sErrList.Add("Beim Verschieben von der Heftung mit GUID '" + doc2Mix.Guid + "' ist ein Fehler aufgetreten. " + exc.Message);
                                        // The continue skips the event step for this document
                                        // only; the loop goes on with the next one.
                                        continue;
                                    }

                                    if (bDocCouldBemoved)
                                    {
                                        lstDraggedFromDocs.Add(doc2Mix.Guid);
                                        // Each moved document yields a DRAG for its source folder
                                        // and a DROP that is later sent for the merged folder.
                                        Dralalio.Common.DocChangedEventArgs dragDoc = new Dralalio.Common.DocChangedEventArgs(CONTAINER_ACTION.DRAG, doc2Mix.Guid);
                                        lstChangedDoc.Add(dragDoc);

                                        Dralalio.Common.DocChangedEventArgs dropDoc = new Dralalio.Common.DocChangedEventArgs(CONTAINER_ACTION.DROP, doc2Mix.Guid);
                                        lstDraggedIntoDocs.Add(dropDoc);

                                    }
                                }

                                // The source folder gets one CONTENT_CHANGED message listing all
                                // its dragged documents.
                                if (lstChangedDoc.Count > 0)
                                {
                                    FolderChangedEventArgs changedMix2MergeFolder = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folder2Mix.Guid);
                                    changedMix2MergeFolder.ChangedDocs = lstChangedDoc.ToArray();
                                    lstMessages.Add(changedMix2MergeFolder);
                                }
                            }

                            // An exception from this delete is not caught locally; it reaches the
                            // outer catch and turns the whole result false.
                            if (bAllImagesCouldBedeleted)
                            {
                                FolderChangedEventArgs changedMix2MergeFolder = new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, folder2Mix.Guid);
                                // trying to delele the mixfolder


                                command.Parameters.Clear();
                                command.CommandText = "delete from SYS_MAPPEN  where ID = ?";
                                command.Parameters.AddWithValue("", folder2Mix.Guid);
                                int nRows = command.ExecuteNonQuery();
                                if (nRows == 0)
                                {
                                    sErrList.Add("Die zu löschende Mappe mit GUID '" +  folder2Mix.Guid + "' wurde im DB nicht gefunden.");
                                }
                                else
                                {
                                    // Collection reduzieren
                                    folder2Mix.FolderModified -= mappe_FolderModified;
                                    // The stack's handlers are detached before the folder leaves
                                    // the collection.
                                    folder2Mix.DocStateChanged -= CStack_DocStateChanged;

                                    // Each removed folder moves the new last folder one place
                                    // forward: with 5 existing folders it starts at 5 and ends at
                                    // 3 after two removals.
                                    newMergedFolder.Pos--;
                                    _collection.Remove(folder2Mix);

                                    // DELETED is queued only when the database row was actually
                                    // removed.
                                    lstMessages.Add(changedMix2MergeFolder);
                                }
                            }
                        }
                    }
                }

                FolderChangedEventArgs newMergedFolderChanged= null;
                // The list stays null when every source folder was empty, and null?.Count > 0 is
                // then false.
                if (lstDraggedIntoDocs?.Count > 0)
                {
                    newMergedFolderChanged = new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, newMergedFolder.Guid, lstDraggedIntoDocs.ToArray());
                }
                
                // All queued messages are handed over at once; Update and the reload run only if
                // at least one document moved.
                _lstChangedFolder.AddRange(lstMessages);

                if (newMergedFolderChanged != null)
                {
                    _lstChangedFolder.Add(newMergedFolderChanged);
                    Update();
                    // Aktualisieren des neu erstellten Ordner, damit die Informationen
                    // wirklich durchgereicht werden.
                    newMergedFolder.Reload();
                }
            }
            catch (Exception exc)
            {
                // The full exception text becomes the error; changes already written to the
                // database stay.
                res.Result = false;
                res.Error = new CManageError(exc.ToString());
                return res;
            }
            finally
            {
                // This runs after the early returns inside the try as well, so suppression is
                // reset and EndUpdate always follows BeginUpdate.
                _bSupressMessage = false;
                EndUpdate();
            }

            // Falls die MixFolder mit in einem Messlauf gemapped war, kann es passieren, 
            // dass keine Auswahl (ActiveFolder = null) stattfindet, obwohl eine sinnvolle
            // Mappe zur Auswahl angeboten wird. Deshalb die Folderauswahl nochmal explizit auswählen.
            if (this._parent is CStackManager)
            {
                // Mit _parent reduzieren wir den internen Methodenaufruf
                (this._parent as CStackManager).ActiveFolderUid = newMergedFolder?.Guid;
            }

            // Only reached without an exception: one line per failed document or folder, or an
            // empty string.
            sReport = string.Join(Environment.NewLine, sErrList);

            return res;

        }

        #endregion

        #region private class

    
        /// <summary>
        /// Pairs a folder with a capture node type; it holds only these two properties.
        /// </summary>
        private class WorkingAutoJobFolderContainer
        {
            public CFolder FolderObj { get; set; }
            public UAManagement.Capture.NodeType NodeType { get; set; }

            public WorkingAutoJobFolderContainer()
            {
            }
        }

        #endregion

        #region public class

        /// <summary>
        /// Read-only document and workflow ids with a settable error; no constructor sets the
        /// workflow id, so WFId stays an empty string.
        /// </summary>
        public class DMSWorkflowProcessResult
        {
            public string DocId { get { return _DocId; } }
            public CManageError Error
            {
                get { return _Error; }
                set { _Error = value; }
            }
            public string WFId { get { return _WfId; } }

            private string _DocId = string.Empty;
            private CManageError _Error = null;
            private string _WfId = string.Empty;


            public DMSWorkflowProcessResult(string sDocId, CManageError Error)
            {
                _DocId = sDocId;
                _Error = Error;
            }

            /// <summary>
            /// The error is null here, meaning the document was processed without an error.
            /// </summary>
            public DMSWorkflowProcessResult(string sDocId)
            {
                _DocId = sDocId;
                _Error = null;
            }
        }
        /// <summary>
        /// Delegate for a method that takes an array of folder ids.
        /// </summary>
        private delegate void DelFoldersByIds(string[] strArrFolderIds);

        #endregion

        /// <summary>
        /// Explicit values, with -1 for a result not yet set and 0 for success.
        /// </summary>
        public enum CancelWorkingAutoJobRes
        {
            UNDEFINED = -1,
            OK = 0,
            UNKNOWN_ERROR = 1,
            JOB_IS_FETCHED = 2,
            JOB_NOT_FOUND = 3,
            NO_JOB_SERVER_CONNECTION = 4,
            JOB_COMPLETED = 5,
        }
 
        /// <summary>
        /// Powers of two so states combine: ARCHIVED | FIBU_EXPORTED is 5, and NONE (0) means no
        /// flag set.
        /// </summary>
        [Flags]
        public enum StackDocToDeleteStateEnum
        {
            NONE = 0,
            ARCHIVED = 1,
            DMS_EXPORTED = 2, 
            FIBU_EXPORTED = 4,
        }


    
    }
}
