// CFolder: a folder ("Mappe", row of SYS_MAPPEN) of the capture tree, holding documents (CCapUDDocument).
// The source uses it but does not declare it; written from its callers and from CStack, which holds folders.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using common_cs;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement;
using UAManagement.Capture;
using Dralalio.UACommon;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// A folder of a stack. Document changes are reported through FolderModified (collected while
    /// updating), document state changes are passed on through DocStateChanged.
    /// </summary>
    public partial class CFolder : IStackItem
    {
        protected CSystemContext _SystemContext;
        protected CUserContext _UserContext;
        protected CMandantContext _MandantContext;

        private readonly List<object> _collection = new List<object>();
        private readonly List<DocChangedEventArgs> _lstChangedDocs = new List<DocChangedEventArgs>();
        private IStackItem _parent;
        private string _guid;
        private string _name;
        private int _pos;
        private UniarchModul _modul;
        private int _nUpdateCount = 0;

        /// <summary>A folder of the module of its stack (UniarchModul.UA when the parent is no stack).</summary>
        public CFolder(string guid, string name, string stapelGuid, int pos, IStackItem parent)
            : this(guid, name, stapelGuid, pos, parent, parent is CStack stack ? stack.Modul : UniarchModul.UA)
        {
        }

        public CFolder(string guid, string name, string stapelGuid, int pos, IStackItem parent, UniarchModul modul)
        {
            _guid = string.IsNullOrEmpty(guid) ? System.Guid.NewGuid().ToString("N").ToUpper() : guid;
            _name = UAManagement.Helpers.CHelpFunctions.TruncateString(name ?? string.Empty, 63);
            StapelGuid = stapelGuid ?? string.Empty;
            _pos = pos;
            _modul = modul;
            _parent = parent;
            if (parent != null)
            {
                _SystemContext = parent.SystemContext;
                _UserContext = parent.UserContext;
                _MandantContext = parent.MandantContext;
            }
            Ersteller = _UserContext != null ? _UserContext.Data.StrKuerzel : string.Empty;
            FolderType = FolderTypes.NORMAL;
            ARO = string.Empty;
            WORKING_JOB_ID = string.Empty;
            INFO = string.Empty;
            ModifyDate = DateTime.Now;
        }

        #region Events
        public event EventHandler<FolderChangedEventArgs> FolderModified;
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;

        /// <summary>
        /// True once a stack has subscribed to the folder's events.
        /// </summary>
        public bool EventsAreSet
        {
            get { return FolderModified != null; }
        }

        protected virtual void OnFolderModified(FolderChangedEventArgs args)
        {
            if (SuspressMessage)
                return;
            FolderModified?.Invoke(this, args);
        }

        private void ReportDocChanges(params DocChangedEventArgs[] docArgs)
        {
            if (SuspressMessage)
                return;
            if (_nUpdateCount > 0)
            {
                _lstChangedDocs.AddRange(docArgs);
                return;
            }
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, docArgs));
        }

        private void Doc_DocModified(object sender, DocChangedEventArgs e)
        {
            ReportDocChanges(e);
        }

        private void Doc_DocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            DocStateChanged?.Invoke(sender, e);
        }

        public void BeginUpdate()
        {
            _nUpdateCount++;
        }

        public void EndUpdate()
        {
            if (_nUpdateCount > 0)
                _nUpdateCount--;
            if (_nUpdateCount == 0 && _lstChangedDocs.Count > 0)
            {
                DocChangedEventArgs[] docs = _lstChangedDocs.ToArray();
                _lstChangedDocs.Clear();
                OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, docs));
            }
        }

        /// <summary>
        /// Writes the folder row and the document positions and reports the folder as changed.
        /// </summary>
        public int Update()
        {
            int nRet = SaveToDB();
            RecalcDocumentPositions();
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, (DocChangedEventArgs[])null));
            return nRet;
        }
        #endregion

        #region IStackItem
        public string Name { get { return _name; } set { _name = UAManagement.Helpers.CHelpFunctions.TruncateString(value ?? string.Empty, 63); } }
        public CUserContext UserContext { get { return _UserContext; } set { _UserContext = value; } }
        public CSystemContext SystemContext { get { return _SystemContext; } set { _SystemContext = value; } }
        public CMandantContext MandantContext { get { return _MandantContext; } set { _MandantContext = value; } }
        public bool IsFolder { get { return true; } }
        public int Pos { get { return _pos; } set { _pos = value; } }
        public string Guid { get { return _guid; } }
        public bool SuppressMessageBox { get; set; }
        public UniarchModul Modul { get { return _modul; } }
        public IStackItem Parent { get { return _parent; } set { _parent = value; } }
        public IList<object> ItemCollection { get { return _collection; } }

        public bool Delete()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return Delete(con);
            }
        }

        /// <summary>
        /// Deletes the documents and the folder row.
        /// </summary>
        public bool Delete(OdbcConnection con)
        {
            foreach (CDocument doc in _collection.OfType<CDocument>().ToList())
            {
                if (!doc.Delete(con))
                    return false;
            }
            CManageError err = Folder.Delete(Guid, Pos, StapelGuid, con);
            return err == null;
        }

        public int SaveToDB(object item)
        {
            IStackItem stackItem = item as IStackItem;
            return stackItem == null ? 0 : stackItem.SaveToDB();
        }

        /// <summary>
        /// Inserts the folder row, or writes name, type, position and stack if it exists.
        /// 0 on success, -1 on failure.
        /// </summary>
        public int SaveToDB()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                FolderInfo info = Folder.GetById(Guid, con);
                if (info == null || info.Error != null || string.IsNullOrEmpty(info.ID))
                {
                    info = Folder.Create(Guid, Name, Ersteller, FolderType, string.Empty, StapelGuid, ARO, WORKING_JOB_ID, con, INFO ?? string.Empty);
                }
                else
                {
                    info.NAME = Name;
                    info.FolderType = (int)FolderType;
                    info.POS = Pos;
                    info.STAPEL_ID = StapelGuid;
                    info.ARO = ARO;
                    info.WORKING_JOB_ID = WORKING_JOB_ID;
                    info.INFO = INFO;
                    info.ERROR_FLAG = ERROR_FLAG;
                    info = Folder.Modify(info, con);
                }
                if (info == null || info.Error != null)
                    return -1;
                _pos = info.POS;
                return 0;
            }
        }

        public int CreateOCR()
        {
            int nRet = 0;
            foreach (CDocument doc in _collection.OfType<CDocument>())
            {
                nRet += doc.CreateOCR();
                CStackManager sm = StackManager;
                if (sm != null && sm.OCRCancel)
                    break;
            }
            return nRet;
        }

        public int DeleteOCRText()
        {
            int nRet = 0;
            foreach (CDocument doc in _collection.OfType<CDocument>())
                nRet += doc.DeleteOCRText();
            return nRet;
        }
        #endregion

        #region Data
        public string StapelGuid { get; set; }
        public FolderTypes FolderType { get; set; }
        public string Ersteller { get; set; }
        public string ARO { get; set; }
        public string WORKING_JOB_ID { get; set; }
        public string INFO { get; set; }
        public int ERROR_FLAG { get; set; }
        public DateTime ModifyDate { get; set; }
        public bool AutoOCR { get; set; }
        public bool AutoAnalyse { get; set; }

        /// <summary>
        /// Suppresses the folder's change events.
        /// </summary>
        public bool SuspressMessage { get; set; }

        public CStack Stack { get { return _parent as CStack; } }

        public CStackManager StackManager
        {
            get { return Stack != null ? Stack.StackManager : null; }
        }

        /// <summary>
        /// Booking period of the stack that holds the folder.
        /// </summary>
        public string StrBuPeriode
        {
            get { return Stack != null ? Stack.StrBuPeriode : DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString(); }
        }

        /// <summary>
        /// Clears the folder's error flag (also in the database).
        /// </summary>
        public void ResetError()
        {
            ERROR_FLAG = 0;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Folder.SetERROR_FLAG_ByMappenID(Guid, 0, con, true);
            }
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, (DocChangedEventArgs[])null));
        }
        #endregion

        #region Documents
        /// <summary>
        /// Adds a document. A document loaded from the database (bLoaded) is only hooked up; a new
        /// one is reported as created.
        /// </summary>
        public void Add(CDocument doc)
        {
            Add(doc, false);
        }

        public void Add(CDocument doc, bool bLoaded)
        {
            if (doc == null)
                return;
            if (!_collection.Contains(doc))
                _collection.Add(doc);
            if (doc.Parent != this)
            {
                doc.Parent = this;
                // a new document (built on its stack, CStack.AddFile) is stored in this folder
                if (!bLoaded)
                    doc.SaveToDB();
            }
            doc.DocModified -= Doc_DocModified;
            doc.DocStateChanged -= Doc_DocStateChanged;
            doc.DocModified += Doc_DocModified;
            doc.DocStateChanged += Doc_DocStateChanged;
            if (!bLoaded)
                ReportDocChanges(new DocChangedEventArgs(CONTAINER_ACTION.CREATED, doc.Guid));
        }

        /// <summary>
        /// Puts the document into this folder at position nPos (1-based; -1 appends) and stores the
        /// move and the positions.
        /// </summary>
        public void AddDocument(CDocument doc, int nPos)
        {
            if (doc == null)
                return;
            CFolder oldFolder = doc.Parent as CFolder;
            if (oldFolder != null && oldFolder != this)
                oldFolder.RemoveFromCollection(doc);
            _collection.Remove(doc);
            if (nPos < 1 || nPos > _collection.Count)
                _collection.Add(doc);
            else
                _collection.Insert(nPos - 1, doc);
            doc.Parent = this;

            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                CDocumentData data = UAManagement.Capture.Document.GetById(doc.Guid, con);
                if (data != null && data.Error == null && !string.IsNullOrEmpty(data.ID) && data.MAPPEN_ID != Guid)
                    UAManagement.Capture.Document.Move(data, Guid, con);
            }
            RecalcDocumentPositions();
            doc.DocModified -= Doc_DocModified;
            doc.DocStateChanged -= Doc_DocStateChanged;
            doc.DocModified += Doc_DocModified;
            doc.DocStateChanged += Doc_DocStateChanged;
            ReportDocChanges(new DocChangedEventArgs(CONTAINER_ACTION.CREATED, doc.Guid));
        }

        /// <summary>
        /// Takes the document out of the folder (memory only) and reports it as deleted.
        /// </summary>
        public void RemoveFromCollection(CDocument doc)
        {
            if (doc == null || !_collection.Remove(doc))
                return;
            doc.DocModified -= Doc_DocModified;
            doc.DocStateChanged -= Doc_DocStateChanged;
            ReportDocChanges(new DocChangedEventArgs(CONTAINER_ACTION.DELETED, doc.Guid));
        }

        public bool DeleteDocument(CDocument doc)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return DeleteDocument(doc, con);
            }
        }

        /// <summary>
        /// Deletes the document with its pages and renumbers the remaining documents.
        /// </summary>
        public bool DeleteDocument(CDocument doc, OdbcConnection con)
        {
            if (doc == null)
                return false;
            if (!doc.Delete(con))
                return false;
            RemoveFromCollection(doc);
            RecalcDocumentPositions(con);
            return true;
        }

        /// <summary>
        /// Deletes the documents in the given state (archived, DMS or booking exported).
        /// </summary>
        public void DeleteDocsWhithState(CStack.StackDocToDeleteStateEnum state)
        {
            if (state == CStack.StackDocToDeleteStateEnum.NONE)
                return;
            BeginUpdate();
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    foreach (CDocument doc in _collection.OfType<CDocument>().ToList())
                    {
                        bool bDelete = false;
                        switch (state)
                        {
                            case CStack.StackDocToDeleteStateEnum.ARCHIVED:
                                bDelete = doc.ArchivStatus == ArchivingState.ARCHIVED;
                                break;
                            case CStack.StackDocToDeleteStateEnum.DMS_EXPORTED:
                                bDelete = doc.ExportStatus == ExportingState.DMS_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED;
                                break;
                            case CStack.StackDocToDeleteStateEnum.FIBU_EXPORTED:
                                bDelete = doc.ExportStatus == ExportingState.FIBU_EXPORTED || doc.ExportStatus == ExportingState.DMS_FIBU_EXPORTED;
                                break;
                        }
                        if (bDelete)
                            DeleteDocument(doc, con);
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// NOT_CONTAINS_ARCHIVED without archived documents, NO if an archived document has no
        /// archive ID, else YES.
        /// </summary>
        public IsArchivedDocWhithArcId_Result IsArchivedDocWhithArcId()
        {
            List<CDocument> archived = _collection.OfType<CDocument>().Where(d => d.ArchivStatus == ArchivingState.ARCHIVED).ToList();
            if (archived.Count == 0)
                return IsArchivedDocWhithArcId_Result.NOT_CONTAINS_ARCHIVED;
            return archived.Any(d => string.IsNullOrEmpty(d.ArchivID)) ? IsArchivedDocWhithArcId_Result.NO : IsArchivedDocWhithArcId_Result.YES;
        }

        public void RecalcDocumentPositions()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                RecalcDocumentPositions(con);
            }
        }

        /// <summary>
        /// Numbers the documents 1..n in their current order (also in the database).
        /// </summary>
        public void RecalcDocumentPositions(OdbcConnection con)
        {
            int nPos = 1;
            foreach (CDocument doc in _collection.OfType<CDocument>())
            {
                if (doc.Pos != nPos)
                    UAManagement.Capture.Document.SetPOS_ByHeftID(doc.Guid, nPos, con, false);
                doc.Pos = nPos;
                nPos++;
            }
        }

        public CCapUDDocument GetDocumentFromID(string sDocUid)
        {
            return _collection.OfType<CCapUDDocument>().FirstOrDefault(d => string.Equals(d.Guid, sDocUid, StringComparison.OrdinalIgnoreCase));
        }

        public CPage GetPageFromID(string sPageUid)
        {
            foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>())
            {
                CPage page = doc.GetPageFromID(sPageUid);
                if (page != null)
                    return page;
            }
            return null;
        }

        public bool HasAnyUnArchived()
        {
            return _collection.OfType<CDocument>().Any(d => d.ArchivStatus != ArchivingState.ARCHIVED);
        }

        /// <summary>
        /// Number of archived documents of the folder in the database, -1 on error.
        /// </summary>
        public int GetArchivedCount(OdbcConnection conn)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            try
            {
                using (OdbcCommand cmd = new OdbcCommand("SELECT COUNT(*) FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? AND STAT_ARC=1", conn))
                {
                    cmd.Parameters.AddWithValue("", Guid);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Same rule as CStack.AllowDelete, for the fixed documents of this folder.
        /// </summary>
        public bool AllowDelete(OdbcConnection con)
        {
            if (!_SystemContext.Data.DeleteFixDocOnlyAfterExportMode)
                return true;
            return GetFixedDocAndNotExportedCount(con, _SystemContext.Data.DeleteFixDocOnlyAfterExportDMSType) <= 0;
        }

        private int GetFixedDocAndNotExportedCount(OdbcConnection conn, bool bDMSExportType)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            string sql = bDMSExportType
                ? "SELECT COUNT(*) FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? AND DOCFIX=1 AND STAT_EXP_DMS=0"
                : "SELECT COUNT(*) FROM SYS_DMS_HEFT WHERE MAPPEN_ID=? AND DOCFIX=1 AND STAT_EXP_FIBU=0";
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("", Guid);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reports whether a page of the folder holds a file that is no picture (Result true),
        /// searching until the first such document.
        /// </summary>
        public BoolResult ContainsANoneImageFile(OdbcConnection con)
        {
            BoolResult res = new BoolResult { Result = false };
            foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>())
            {
                BoolResult docRes = doc.ContainsANoneImageFile(con);
                if (docRes.Error != null || docRes.Result)
                    return docRes;
            }
            return res;
        }
        #endregion

        #region Editing
        /// <summary>
        /// Moves the folder to the stack, renames it and sets position and type, and stores it.
        /// </summary>
        public void Edit(string sStackGuid, string sName, int nPos, FolderTypes type)
        {
            StapelGuid = sStackGuid ?? string.Empty;
            _name = UAManagement.Helpers.CHelpFunctions.TruncateString(sName ?? string.Empty, 63);
            _pos = nPos;
            FolderType = type;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                FolderInfo info = Folder.GetById(Guid, con);
                if (info != null && info.Error == null && !string.IsNullOrEmpty(info.ID))
                {
                    if (info.STAPEL_ID != StapelGuid)
                        info = Folder.Move(info, StapelGuid, nPos, con);
                    if (info != null && info.Error == null)
                    {
                        info.NAME = _name;
                        info.POS = nPos;
                        info.FolderType = (int)type;
                        Folder.Modify(info, con);
                    }
                }
                else
                {
                    Folder.Create(Guid, _name, Ersteller, type, string.Empty, StapelGuid, ARO, WORKING_JOB_ID, con, INFO ?? string.Empty);
                }
            }
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.RENAMED, Guid, (DocChangedEventArgs[])null));
        }

        public int Rename(string sNewName)
        {
            _name = UAManagement.Helpers.CHelpFunctions.TruncateString(sNewName ?? string.Empty, 63);
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                FolderInfo info = Folder.Rename(Guid, _name, con);
                OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.RENAMED, Guid, (DocChangedEventArgs[])null));
                return info == null || info.Error != null ? -1 : 0;
            }
        }

        /// <summary>
        /// Reads the folder row and its documents with their pages again from the database.
        /// </summary>
        public void Reload()
        {
            bool bSuspress = SuspressMessage;
            SuspressMessage = true;
            try
            {
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    FolderInfo info = Folder.GetById(Guid, con);
                    if (info != null && info.Error == null && !string.IsNullOrEmpty(info.ID))
                    {
                        _name = info.NAME;
                        _pos = info.POS;
                        StapelGuid = info.STAPEL_ID;
                        FolderType = (FolderTypes)info.FolderType;
                        Ersteller = info.ERSTELLER;
                        ARO = info.ARO;
                        WORKING_JOB_ID = info.WORKING_JOB_ID;
                        INFO = info.INFO;
                        ERROR_FLAG = info.ERROR_FLAG;
                    }

                    foreach (CDocument doc in _collection.OfType<CDocument>())
                    {
                        doc.DocModified -= Doc_DocModified;
                        doc.DocStateChanged -= Doc_DocStateChanged;
                    }
                    _collection.Clear();

                    CDocumentData[] docs = UAManagement.Capture.Document.GetAllByFolderID(Guid, con) ?? new CDocumentData[0];
                    UAManagement.Context.CBaseSystemContext baseContext = _SystemContext.Data.GetBaseSystemContext();
                    foreach (CDocumentData data in docs.Where(d => d != null && d.Error == null).OrderBy(d => d.POS))
                    {
                        CCapUDDocument doc = new CCapUDDocument(data, this, _modul, AutoOCR, AutoAnalyse);
                        foreach (string sPageId in UAManagement.Capture.Document.GetPageIDs(data.ID, con) ?? new string[0])
                        {
                            CPage page = CPage.GetFromId(baseContext, sPageId);
                            if (page != null)
                                doc.Add(page, true);
                        }
                        Add(doc, true);
                    }
                }
            }
            finally
            {
                SuspressMessage = bSuspress;
            }
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, (DocChangedEventArgs[])null));
        }

        /// <summary>
        /// Marks the folder as worked on by the job.
        /// </summary>
        public void ChengeToJobWorkingType(string sJobId)
        {
            WORKING_JOB_ID = sJobId ?? string.Empty;
            FolderType = FolderTypes.JOB_WORKING;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Folder.SetWORKING_JOB_ID_ByMappenID(Guid, WORKING_JOB_ID, con);
            }
            SaveToDB();
            OnFolderModified(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, (DocChangedEventArgs[])null));
        }

        /// <summary>
        /// Replaces the document by the one the job created under sNewDocId (read from the
        /// database) and marks it as worked on by the job.
        /// </summary>
        public void ChangeDocToJobDocDummy(CCapUDDocument doc, string sNewDocId, string sJobId)
        {
            if (doc == null)
                return;
            int nIndex = _collection.IndexOf(doc);
            CCapUDDocument newDoc = null;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                CDocumentData data = UAManagement.Capture.Document.GetById(sNewDocId, con);
                if (data != null && data.Error == null && !string.IsNullOrEmpty(data.ID))
                {
                    data.WORKING_JOB_ID = sJobId;
                    newDoc = new CCapUDDocument(data, this, _modul, AutoOCR, AutoAnalyse);
                }
            }
            doc.DocModified -= Doc_DocModified;
            doc.DocStateChanged -= Doc_DocStateChanged;
            if (nIndex >= 0)
                _collection.RemoveAt(nIndex);
            if (newDoc != null)
            {
                if (nIndex >= 0 && nIndex <= _collection.Count)
                    _collection.Insert(nIndex, newDoc);
                else
                    _collection.Add(newDoc);
                newDoc.DocModified += Doc_DocModified;
                newDoc.DocStateChanged += Doc_DocStateChanged;
            }
            ReportDocChanges(new DocChangedEventArgs(CONTAINER_ACTION.DELETED, doc.Guid),
                             new DocChangedEventArgs(CONTAINER_ACTION.CREATED, sNewDocId));
        }
        #endregion

        #region Processing
        public void Analyse()
        {
            BeginUpdate();
            try
            {
                foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>().ToList())
                {
                    doc.Analyse();
                    if (_SystemContext.Resources.ProgressInfo != null && _SystemContext.Resources.ProgressInfo.CancelOperation)
                        break;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Reads the health insurance card data of every document with the template (KVK 08 on a
        /// KVK08 stack, else KVK 14).
        /// </summary>
        public void AnalyseKVK(Dralalio.UACommonDlg.KVK_VORLAGE vorlage)
        {
            CStack stack = Stack;
            bool bKvk08 = stack != null && stack.StackType == UAManagement.Capture.Stapel.StackTypes.KVK08;
            BeginUpdate();
            try
            {
                foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>().ToList())
                {
                    if (bKvk08)
                        doc.AnalyseKVK08(vorlage);
                    else
                        doc.AnalyseKVK14(vorlage);
                    if (_SystemContext.Resources.ProgressInfo != null && _SystemContext.Resources.ProgressInfo.CancelOperation)
                        break;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Extracts the index data of every document (analysis without progress bar).
        /// </summary>
        public void DataExtraction()
        {
            BeginUpdate();
            try
            {
                foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>().ToList())
                {
                    doc.AnalyseUD(false);
                    if (_SystemContext.Resources.ProgressInfo != null && _SystemContext.Resources.ProgressInfo.CancelOperation)
                        break;
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Classifies every document; false if one could not be classified.
        /// </summary>
        public bool Classify()
        {
            bool bRet = true;
            BeginUpdate();
            try
            {
                foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>())
                    bRet &= doc.Classify();
            }
            finally
            {
                EndUpdate();
            }
            return bRet;
        }

        public int PruefePflichtfelder()
        {
            if (!_SystemContext.Data.EnableFieldValidation)
                return 0;
            foreach (CDocument doc in _collection.OfType<CDocument>())
                doc.PruefePflichtfelder();
            return 1;
        }

        public void SetArchiv(string sArchivName, bool bAllowOverride, OdbcConnection conn)
        {
            foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>())
                doc.SetArchiv(sArchivName, bAllowOverride, conn);
        }

        public int RemoveBlankPages(long ldLenBlankPages)
        {
            int nRet = 0;
            foreach (CDocument doc in _collection.OfType<CDocument>())
                nRet += doc.RemoveBlankPages(ldLenBlankPages);
            return nRet;
        }

        public int RemoveBlankPages()
        {
            int nLen = _MandantContext != null ? _MandantContext.Data.LEERDOK : _UserContext.Data.LEERDOK;
            return RemoveBlankPages(nLen);
        }

        /// <summary>
        /// Archives the documents; returns the number of documents that failed.
        /// </summary>
        public int ArchivierenIntern()
        {
            int nErr = 0;
            BeginUpdate();
            try
            {
                foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>().ToList())
                {
                    if (doc.ArchivStatus == ArchivingState.ARCHIVED)
                        continue;
                    doc.SuppressMessageBox = SuppressMessageBox;
                    doc.ArchivierenIntern();
                    if (doc.ArchivStatus != ArchivingState.ARCHIVED)
                        nErr++;
                }
            }
            finally
            {
                EndUpdate();
            }
            return nErr;
        }

        public int Archivieren()
        {
            int nErr = 0;
            foreach (CCapUDDocument doc in _collection.OfType<CCapUDDocument>().ToList())
            {
                if (doc.ArchivStatus == ArchivingState.ARCHIVED)
                    continue;
                doc.Archivieren();
                if (doc.ArchivStatus != ArchivingState.ARCHIVED)
                    nErr++;
            }
            return nErr;
        }

        public void PrintStapling(IntPtr Handle, PrintingModus? PrintFilter)
        {
            PrintingModus? filter = PrintFilter;
            if (!filter.HasValue)
                filter = Dralalio.Common.Dlg.DlgPrintOptionss.GetUserPrintFilterSettings(_UserContext, Modul, false, false);
            UADocPrinter.CPrinter printer = new UADocPrinter.CPrinter(_UserContext, filter.Value, new System.Drawing.Printing.PrinterSettings(), Handle, Modul);
            printer.Export(this);
        }

        public void PrintStapling(IntPtr Handle)
        {
            PrintStapling(Handle, null);
        }
        #endregion

        #region Import
        /// <summary>
        /// Adds the files to the folder through the stack's file import.
        /// </summary>
        public bool AddFile(List<string> filenames, bool bShowProgress, AdjustColorType? colorType = null)
        {
            CStack stack = Stack;
            if (stack == null)
                return false;
            List<string> lstErrors = new List<string>();
            return stack.AddFile(filenames, this, ref lstErrors, bShowProgress, false, colorType);
        }

        public CCapUDDocument GetAsCCapUDDocument(UDDocument udDoc, bool bWithIndex)
        {
            string sName = string.Empty;
            UDDocIndex idx = udDoc.GetDocIndex();
            if (idx != null && idx.IndexFields.ContainsKey("A_NAME"))
                sName = idx.IndexFields["A_NAME"];
            else if (idx != null && idx.IndexFields.ContainsKey("HEFTNAME"))
                sName = idx.IndexFields["HEFTNAME"];
            return GetAsCCapUDDocument(udDoc, sName, bWithIndex);
        }

        public CCapUDDocument GetAsCCapUDDocument(UDDocument udDoc, string sName)
        {
            return GetAsCCapUDDocument(udDoc, sName, true);
        }

        /// <summary>
        /// Builds a new document of this folder from the document's page files; with bWithIndex its
        /// index data is stored for the new document too.
        /// </summary>
        public CCapUDDocument GetAsCCapUDDocument(UDDocument udDoc, string sName, bool bWithIndex)
        {
            return CreateFromUDDocument(udDoc, null, sName, bWithIndex, null);
        }

        /// <summary>
        /// As GetAsCCapUDDocument, the new document keeping the ID of the archive document.
        /// </summary>
        public CCapUDDocument GetAsCCapUDDocumentWithUID(UDDocument udDoc, string sName)
        {
            UDDocIndex idx = udDoc.GetDocIndex();
            return CreateFromUDDocument(udDoc, idx != null ? idx.DocUID : null, sName, true, null);
        }

        /// <summary>
        /// As GetAsCCapUDDocument; TIFF page images are converted to the colour type (the second
        /// one if the first fails); with bDeleteSourceFiles the page files are deleted afterwards.
        /// </summary>
        public CCapUDDocument GetAsCCapUDDocumentExt(UDDocument udDoc, string sName, bool bWithIndex, AdjustColorType colorType, AdjustColorType fallbackColorType, bool bDeleteSourceFiles)
        {
            CCapUDDocument doc = CreateFromUDDocument(udDoc, null, sName, bWithIndex, new[] { colorType, fallbackColorType });
            if (bDeleteSourceFiles)
            {
                foreach (PAGE_UNION page in udDoc.DocPages)
                {
                    foreach (string sPath in new[] { page.fDocFile.strPath, page.fFullTextFile.strPath, page.fThumbFile.strPath, page.fAnnoFile.strPath })
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(sPath) && File.Exists(sPath))
                                File.Delete(sPath);
                        }
                        catch (IOException)
                        {
                        }
                    }
                }
            }
            return doc;
        }

        private CCapUDDocument CreateFromUDDocument(UDDocument udDoc, string sDocUid, string sName, bool bWithIndex, AdjustColorType[] colorTypes)
        {
            if (udDoc == null)
                return null;
            CCapUDDocument doc = new CCapUDDocument(sDocUid, sName ?? string.Empty, this, _modul, _collection.Count + 1);
            if (doc.SaveToDB() != 0)
                return null;

            UAManagement.Context.CBaseSystemContext baseContext = _SystemContext.Data.GetBaseSystemContext();
            string sKuerzel = _UserContext.Data.StrKuerzel;
            foreach (PAGE_UNION union in udDoc.DocPages)
            {
                CPage page = CPage.AddNew(baseContext, doc.Guid, doc.ItemCollection.Count + 1);
                if (page == null)
                    continue;
                string sDocPath = union.fDocFile.strPath;
                if (colorTypes != null && !string.IsNullOrEmpty(sDocPath) && ImageHelper.IsMultiTIFF(sDocPath) == false
                    && (Path.GetExtension(sDocPath).Equals(".tif", StringComparison.OrdinalIgnoreCase) || Path.GetExtension(sDocPath).Equals(".tiff", StringComparison.OrdinalIgnoreCase)))
                {
                    string sConverted = Path.Combine(Path.GetDirectoryName(sDocPath), System.Guid.NewGuid().ToString("N") + ".tif");
                    foreach (AdjustColorType ct in colorTypes)
                    {
                        if (ImageHelper.AdjustColorTypeOnTiff(sDocPath, sConverted, ct))
                        {
                            sDocPath = sConverted;
                            break;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(sDocPath))
                    page.AddFileItem(new FileInfo(sDocPath), DOK_ART.DOC, sKuerzel);
                if (!string.IsNullOrEmpty(union.fFullTextFile.strPath))
                    page.AddFileItem(new FileInfo(union.fFullTextFile.strPath), DOK_ART.FULLTEXT, sKuerzel);
                if (!string.IsNullOrEmpty(union.fThumbFile.strPath))
                    page.AddFileItem(new FileInfo(union.fThumbFile.strPath), DOK_ART.THMB, sKuerzel);
                if (!string.IsNullOrEmpty(union.fAnnoFile.strPath))
                    page.AddFileItem(new FileInfo(union.fAnnoFile.strPath), DOK_ART.ANNO, sKuerzel);
                doc.Add(page, true);
            }

            if (bWithIndex)
            {
                UDDocIndex idx = udDoc.GetDocIndex();
                if (idx != null)
                {
                    // Stored under the new document; the given document keeps its UID (callers read it after).
                    string sUid = idx.DocUID;
                    idx.DocUID = doc.Guid;
                    idx.SaveToDB(_SystemContext);
                    idx.DocUID = sUid;
                }
            }
            doc.SaveToDB();
            return doc;
        }

        /// <summary>
        /// Adds an e-invoice as a new document of this folder: a ZUGFeRD/Factur-X PDF (its pages; the
        /// embedded invoice XML is kept as the document's ZUGFeRD index) or an XRechnung XML file (as its
        /// page). Returns the document, or null with the reason in sErr.
        /// </summary>
        public CCapUDDocument AddZUGFerdFile(string sFile, out string sErr, bool bShowProgress, AdjustColorType? colorType = null)
        {
            sErr = "";
            bool bXml = Path.GetExtension(sFile).Equals(".xml", StringComparison.OrdinalIgnoreCase);
            string sXml;
            if (bXml)
            {
                sXml = File.ReadAllText(sFile);
            }
            else
            {
                string sExtractor = _SystemContext.Data.DirectoryContext.Exe.ZUGFERDEXTRACTOR;
                bool bOk = !string.IsNullOrEmpty(sExtractor) && File.Exists(sExtractor)
                    ? CZUGFerd.IsZUGFerd(sFile, sExtractor, _SystemContext.Data.ZUGFeRD_Extractor_Timeout, out sXml)
                    : CZUGFerd.IsZUGFerd(sFile, out sXml);
                if (!bOk)
                {
                    sErr = sXml;
                    return null;
                }
            }

            DocContainerArt art = bXml ? DocContainerArt.XRECHNUNG : DocContainerArt.ZUGFERD;
            CCapUDDocument doc = new CCapUDDocument(null, Path.GetFileNameWithoutExtension(sFile), this, _modul, _collection.Count + 1, art);
            doc.AutoOCR = AutoOCR;
            doc.AutoAnalyse = AutoAnalyse;
            doc.SuspressMessage = SuspressMessage;
            if (doc.SaveToDB() != 0)
            {
                sErr = string.Format("Das Dokument für '{0}' konnte nicht angelegt werden.", Path.GetFileName(sFile));
                return null;
            }

            List<string> lstErrors = new List<string>();
            if (!doc.AddFile(new List<string> { sFile }, bShowProgress, ref lstErrors, _SystemContext.Resources.UAPasswdDialog, colorType))
                sErr = lstErrors.Count > 0 ? string.Join(Environment.NewLine, lstErrors) : string.Format("Die Datei '{0}' konnte nicht eingelesen werden.", Path.GetFileName(sFile));

            if (!bXml)
            {
                ZUGPFeRDIndex zIdx = new ZUGPFeRDIndex(_SystemContext.Data.GetBaseSystemContext(), doc.Guid);
                zIdx.SetInfoData(new ZUGPFeRDIndexInfo { ID = System.Guid.NewGuid().ToString("N"), XMLFilename = Path.GetFileNameWithoutExtension(sFile) + ".xml", XMLData = sXml });
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    if (!zIdx.Save(con))
                        sErr = string.Format("Die ZUGFeRD-Daten von '{0}' konnten nicht gespeichert werden.", Path.GetFileName(sFile));
                }
            }

            doc.SaveToDB();
            Add(doc, false);
            return doc;
        }

        /// <summary>
        /// Fetches the document nGmiDocId from the GetMyInvoices portal into a new document of this
        /// folder (marked with its portal ID in SYS_DMS_HEFT.GMI_UID). doc is null when it failed, Error
        /// then tells why.
        /// </summary>
        public (CCapUDDocument doc, string Error) GetCCapUDDocumentFromGetMyInvoice(int nGmiDocId, UA.GMI2.IGMI_API api)
        {
            UA.GMI2.Model.RespDocumentFile file = api.GetDocumentFile(nGmiDocId);
            if (file == null || !file.success || file.file_content == null)
            {
                string sErr = file != null && file.errors != null ? string.Join(Environment.NewLine, file.errors.Select(e => e.code + ": " + e.detail)) : "";
                return (null, string.Format("GetMyInvoices-Dokument {0} konnte nicht abgeholt werden. {1}", nGmiDocId, sErr).Trim());
            }

            string sTmpDir = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sTmpDir);
            try
            {
                string sName = string.IsNullOrWhiteSpace(file.file_name) ? nGmiDocId + ".pdf"
                    : string.Concat(Path.GetFileName(file.file_name).Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c));
                string sFile = Path.Combine(sTmpDir, sName);
                File.WriteAllBytes(sFile, file.file_content);

                CCapUDDocument doc = new CCapUDDocument(null, Path.GetFileNameWithoutExtension(sName), this, _modul, _collection.Count + 1);
                if (doc.SaveToDB() != 0)
                    return (null, string.Format("Für das GetMyInvoices-Dokument {0} konnte kein Dokument angelegt werden.", nGmiDocId));
                List<string> lstErrors = new List<string>();
                if (!doc.AddFile(new List<string> { sFile }, false, ref lstErrors, _SystemContext.Resources.UAPasswdDialog))
                    return (null, string.Join(Environment.NewLine, lstErrors));

                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                using (OdbcCommand cmd = new OdbcCommand("update SYS_DMS_HEFT set GMI_UID=? where ID=?", con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("", nGmiDocId);
                    cmd.Parameters.AddWithValue("", doc.Guid);
                    cmd.ExecuteNonQuery();
                }
                doc.SaveToDB();
                Add(doc, false);
                return (doc, "");
            }
            finally
            {
                try { Directory.Delete(sTmpDir, true); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Takes the archive document back into this folder, with its index data.
        /// </summary>
        public CCapUDDocument Retransfer(UDDocument udDoc)
        {
            CCapUDDocument doc = GetAsCCapUDDocument(udDoc, true);
            if (doc != null)
                AddDocument(doc, -1);
            return doc;
        }

        /// <summary>
        /// Deletes the folder with all its documents and pages from the database.
        /// </summary>
        public static BoolResult DeleteFinally(string sFolderId, UAManagement.Context.CBaseSystemContext baseContext)
        {
            BoolResult result = new BoolResult { Result = false };
            try
            {
                using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    foreach (string sDocId in Folder.GetHeftIDs(sFolderId, con) ?? new string[0])
                    {
                        BoolResult docRes = CDocument.DeleteFinally(sDocId, baseContext);
                        if (!BoolResult.ToBool(docRes))
                            return docRes;
                    }
                    FolderInfo info = Folder.GetById(sFolderId, con);
                    if (info != null && info.Error == null && !string.IsNullOrEmpty(info.ID))
                    {
                        CManageError err = Folder.Delete(info, con);
                        if (err != null)
                        {
                            result.Error = err;
                            return result;
                        }
                    }
                }
                result.Result = true;
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(ex.Message, ex);
            }
            return result;
        }
        #endregion
    }
}
