// CStackManager: the root of the capture tree (stack manager -> stacks -> folders -> documents -> pages)
// that the source uses but does not declare; written from its callers and from CStack, which hangs below it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Odbc;
using System.Linq;
using common_cs;
using Dralalio.Context;
using UAManagement;
using UAManagement.Capture;
using UAManagement.Logging;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// Holds the stacks of one user, client and module, keeps track of the active stack, folder,
    /// document and page, and passes the events of its stacks on to the user interface.
    /// </summary>
    public partial class CStackManager : IStackItem
    {
        protected CSystemContext _SystemContext;
        protected CUserContext _UserContext;
        protected CMandantContext _MandantContext;
        private readonly UniarchModul _modul;
        private readonly List<object> _collection = new List<object>();

        private string _sActiveStackUid = string.Empty;
        private string _sActiveFolderUid = string.Empty;
        private string _sActiveDocumentUid = string.Empty;
        private string _sActivePageUid = string.Empty;
        private int _nUpdateCount = 0;

        public CStackManager(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext, UniarchModul modul)
        {
            _SystemContext = systemContext;
            _UserContext = userContext;
            _MandantContext = mandantContext;
            _modul = modul;
        }

        #region Events
        public event EventHandler<ActiveObjectChangedArgs> ActiveObjectChanged;
        public event EventHandler<DocumentSelectedEventArgs> DocSelected;
        public event PageSelectedEventHandler PageSelected;
        public event EventHandler<StackChangedEventArgs> StackModified;
        public event EventHandler<StackChangedEventArgs> StackCreated;
        public event EventHandler<StackChangedEventArgs> StackDeleted;
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;
        public event EventHandler<DmsProcessCreatedEventArgs> DMSProcessCreated;
        public event EventHandler<CancelEventArgs> SetNextVisibleDoc;
        public event EventHandler<CancelEventArgs> SetNextVisibleUnlockedDoc;
        public event EventHandler BringInToViewKoSITTab;

        protected virtual void OnActiveObjectChanged()
        {
            int nPagePos = -1;
            if (!string.IsNullOrEmpty(_sActivePageUid))
            {
                CPage page = GetPageFromID(_sActivePageUid);
                if (page != null && page.Data != null)
                    nPagePos = page.Data.POS;
            }
            ActiveObjectChanged?.Invoke(this, new ActiveObjectChangedArgs(_sActiveStackUid, _sActiveFolderUid, _sActiveDocumentUid, nPagePos));
        }

        protected virtual void OnStackModified(object sender, StackChangedEventArgs e)
        {
            if (!SuspressMessage)
                StackModified?.Invoke(sender, e);
        }

        protected virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            DocStateChanged?.Invoke(sender, e);
        }

        public void OnDMSProcessCreated(DmsProcessCreatedEventArgs e)
        {
            DMSProcessCreated?.Invoke(this, e);
        }

        public void OnBringInToViewKoSITTab()
        {
            BringInToViewKoSITTab?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the user interface to make the next visible document the active one.
        /// </summary>
        public bool SetNextVisibleDocAsActive()
        {
            CancelEventArgs e = new CancelEventArgs();
            SetNextVisibleDoc?.Invoke(this, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Asks the user interface to make the next visible unlocked document the active one.
        /// </summary>
        public bool SetNextVisibleUnlockedDocAsActive()
        {
            CancelEventArgs e = new CancelEventArgs();
            SetNextVisibleUnlockedDoc?.Invoke(this, e);
            return !e.Cancel;
        }
        #endregion

        #region IStackItem
        public string Name { get { return "StackManager"; } }
        public CUserContext UserContext { get { return _UserContext; } }
        public CSystemContext SystemContext { get { return _SystemContext; } }
        public CMandantContext MandantContext { get { return _MandantContext; } }
        public bool IsFolder { get { return false; } }
        public int Pos { get; set; }
        public string Guid { get { return string.Empty; } }
        public bool SuppressMessageBox { get; set; }
        public UniarchModul Modul { get { return _modul; } }
        public IStackItem Parent { get { return null; } }
        public IList<object> ItemCollection { get { return _collection; } }

        /// <summary>
        /// The manager itself is never deleted; its stacks are deleted one by one.
        /// </summary>
        public bool Delete()
        {
            return false;
        }

        public int SaveToDB(object item)
        {
            IStackItem stackItem = item as IStackItem;
            return stackItem == null ? 0 : stackItem.SaveToDB();
        }

        public int SaveToDB()
        {
            int nRet = 0;
            foreach (CStack stack in _collection.OfType<CStack>())
                nRet += stack.SaveToDB();
            return nRet;
        }

        public int CreateOCR()
        {
            OCRCancel = false;
            CStack stack = GetCurrentStack();
            return stack == null ? 0 : stack.CreateOCR();
        }

        public int DeleteOCRText()
        {
            CStack stack = GetCurrentStack();
            return stack == null ? 0 : stack.DeleteOCRText();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Suppresses the stack change events passed on by the manager.
        /// </summary>
        public bool SuspressMessage { get; set; }

        /// <summary>
        /// The booking software the documents are exported to.
        /// </summary>
        public IExternFibu ExternFibu { get; set; }

        /// <summary>
        /// Set to stop a running OCR run after the current folder.
        /// </summary>
        public bool OCRCancel { get; set; }

        /// <summary>
        /// Documents archived from these stacks are archived as PDF.
        /// </summary>
        public bool ArchiveAsPdfFlag { get; set; }

        /// <summary>
        /// Booking period (month and year) of the active stack; the current month without one.
        /// </summary>
        public string AktBUPeriode
        {
            get
            {
                CStack stack = GetCurrentStack();
                if (stack != null)
                    return stack.StrBuPeriode;
                return DateTime.Now.Month.ToString() + DateTime.Now.Year.ToString();
            }
        }

        public string ActiveStackUid
        {
            get { return _sActiveStackUid; }
            set
            {
                _sActiveStackUid = value ?? string.Empty;
                if (_nUpdateCount == 0)
                    OnActiveObjectChanged();
            }
        }

        public string ActiveFolderUid
        {
            get { return _sActiveFolderUid; }
            set
            {
                _sActiveFolderUid = value ?? string.Empty;
                if (_nUpdateCount == 0)
                    OnActiveObjectChanged();
            }
        }

        public string ActiveDocumentUid
        {
            get { return _sActiveDocumentUid; }
            set
            {
                _sActiveDocumentUid = value ?? string.Empty;
                if (_nUpdateCount == 0)
                {
                    DocSelected?.Invoke(this, new DocumentSelectedEventArgs(_sActiveDocumentUid));
                    OnActiveObjectChanged();
                }
            }
        }

        public string ActivePageUid
        {
            get { return _sActivePageUid; }
            set
            {
                _sActivePageUid = value ?? string.Empty;
                if (_nUpdateCount == 0 && !string.IsNullOrEmpty(_sActivePageUid))
                    PageSelected?.Invoke(this, new PageSelectedEventArgs(_sActiveDocumentUid, _sActivePageUid));
            }
        }
        #endregion

        #region Stacks
        /// <summary>
        /// Adds a stack. A stack loaded from the database (bLoaded) is only hooked up; a new one is
        /// announced through StackCreated.
        /// </summary>
        public void Add(CStack stack)
        {
            Add(stack, false);
        }

        public void Add(CStack stack, bool bLoaded)
        {
            if (stack == null || _collection.Contains(stack))
                return;
            _collection.Add(stack);
            stack.StackModified += Stack_StackModified;
            stack.DocStateChanged += Stack_DocStateChanged;
            if (!bLoaded && !SuspressMessage)
                StackCreated?.Invoke(this, new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CREATED, stack.Guid));
        }

        /// <summary>
        /// Takes a stack out of the manager (the stack itself stays in the database).
        /// </summary>
        public void Remove(CStack stack)
        {
            if (stack == null || !_collection.Remove(stack))
                return;
            stack.StackModified -= Stack_StackModified;
            stack.DocStateChanged -= Stack_DocStateChanged;
            if (_sActiveStackUid == stack.Guid)
                _sActiveStackUid = string.Empty;
            if (!SuspressMessage)
                StackDeleted?.Invoke(this, new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, stack.Guid));
        }

        private void Stack_StackModified(object sender, StackChangedEventArgs e)
        {
            OnStackModified(sender, e);
        }

        private void Stack_DocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            OnDocStateChanged(sender, e);
        }

        public void LoadStacksInitial()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                LoadStacksInitial(con);
            }
        }

        /// <summary>
        /// Loads the user's stacks of the current client and module (without their folders); the
        /// user's standard stack is created first if it is missing.
        /// </summary>
        public void LoadStacksInitial(OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();

            string sKuerzel = _UserContext.Data.StrKuerzel;
            int nMandNr = _MandantContext.Data.MandantNr;
            int nKanzlei = _MandantContext.Data.Kanzlei;
            int nBetriebNr = _MandantContext.Data.GlbBetriebNr;

            Stapel.CheckStandardStapel(sKuerzel, nMandNr, nKanzlei, nBetriebNr, (int)_modul, con);

            StapelInfos infos = Stapel.GetBy_User_Mandant_Modul(sKuerzel, nMandNr, nKanzlei, nBetriebNr, (int)_modul, con);
            if (infos == null)
                return;
            if (infos.Error != null)
                throw new Exception("StackManager : \n\n" + infos.Error.ToString());
            if (infos.Result == null)
                return;

            foreach (StapelInfo info in infos.Result)
            {
                if (GetStackFromID(info.ID) != null)
                    continue;
                Add(new CStack(ToStackData(info)), true);
            }
        }

        private CStackData ToStackData(StapelInfo info)
        {
            return new CStackData
            {
                ID = info.ID,
                NAME = info.NAME,
                USER_ID = info.USER_ID,
                BESCHREIBUNG = info.BESCHREIBUNG,
                MODUL = info.MODUL,
                LO_ID = info.LO_ID,
                MANDNR = info.MANDNR,
                ART = info.ART,
                BUPERIODE = info.BUPERIODE,
                ZUS_INFO1 = info.ZUS_INFO1,
                ZUS_INFO2 = info.ZUS_INFO2,
                ZUS_INFO3 = info.ZUS_INFO3,
                ERSTELLT = info.ERSTELLT,
                ERSTELLER = info.ERSTELLER,
                KANZLEI = info.KANZLEI,
                BETRIEBNR = info.BETRIEBNR,
                POS = info.POS,
                ARO = info.ARO,
                MASK_ID = info.MASK_ID,
                MASKNAME = info.MASKNAME,
                PK_NR = info.PK_NR,
                DIRTY_FLAG = info.DIRTY_FLAG,
                PARENT = this
            };
        }

        /// <summary>
        /// Reads the stack with the ID again from the database, with all its folders, documents and
        /// pages; a stack not yet held by the manager is added. Null if no such stack exists.
        /// </summary>
        public CStack ReloadStack(string sStackUid)
        {
            if (string.IsNullOrEmpty(sStackUid))
                return null;

            CStack stack = GetStackFromID(sStackUid);
            if (stack == null)
            {
                StapelInfo info;
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    info = Stapel.GetById(sStackUid, con);
                }
                if (info == null || info.Error != null || string.IsNullOrEmpty(info.ID))
                    return null;
                stack = new CStack(ToStackData(info));
                Add(stack, true);
            }
            stack.Reload();
            return stack;
        }

        public CStack GetStackFromID(string sStackUid)
        {
            if (string.IsNullOrEmpty(sStackUid))
                return null;
            return _collection.OfType<CStack>().FirstOrDefault(s => string.Equals(s.Guid, sStackUid, StringComparison.OrdinalIgnoreCase));
        }

        public CStack GetCurrentStack()
        {
            return GetStackFromID(_sActiveStackUid);
        }

        public CFolder GetCurrentFolder()
        {
            return GetFolderFromID(_sActiveFolderUid);
        }

        /// <summary>
        /// The user's standard stack of the current client, loading the stacks if none is held yet.
        /// </summary>
        public CStack GetStandardStackFromCurrentMandant()
        {
            CStack stack = _collection.OfType<CStack>().FirstOrDefault(s => s.StackType == StackTypes.STANDARD);
            if (stack == null)
            {
                LoadStacksInitial();
                stack = _collection.OfType<CStack>().FirstOrDefault(s => s.StackType == StackTypes.STANDARD);
            }
            return stack;
        }

        public CFolder GetFolderFromID(string sFolderUid)
        {
            if (string.IsNullOrEmpty(sFolderUid))
                return null;
            foreach (CStack stack in _collection.OfType<CStack>())
            {
                CFolder folder = stack.GetFolderFromID(sFolderUid);
                if (folder != null)
                    return folder;
            }
            return null;
        }

        public CCapUDDocument GetDocumentFromID(string sDocUid)
        {
            if (string.IsNullOrEmpty(sDocUid))
                return null;
            foreach (CStack stack in _collection.OfType<CStack>())
            {
                CCapUDDocument doc = stack.GetDocumentFromID(sDocUid);
                if (doc != null)
                    return doc;
            }
            return null;
        }

        public CPage GetPageFromID(string sPageUid)
        {
            if (string.IsNullOrEmpty(sPageUid))
                return null;
            foreach (CStack stack in _collection.OfType<CStack>())
            {
                CPage page = stack.GetPageFromID(sPageUid);
                if (page != null)
                    return page;
            }
            return null;
        }
        #endregion

        #region Deleting
        public bool DeleteFolderFromID(string sFolderUid)
        {
            CFolder folder = GetFolderFromID(sFolderUid);
            if (folder == null)
                return false;
            CStack stack = folder.Parent as CStack;
            bool bRet = stack != null ? stack.DeleteFolder(folder) : folder.Delete();
            if (bRet && _sActiveFolderUid == sFolderUid)
                ActiveFolderUid = string.Empty;
            return bRet;
        }

        public bool DeleteFolderFromID(string[] arrFolderUids)
        {
            bool bRet = true;
            foreach (string sUid in arrFolderUids)
                bRet &= DeleteFolderFromID(sUid);
            return bRet;
        }

        public bool DeleteDocumentFromID(string sDocUid)
        {
            CCapUDDocument doc = GetDocumentFromID(sDocUid);
            if (doc == null)
                return false;
            CFolder folder = doc.Parent as CFolder;
            bool bRet = folder != null ? folder.DeleteDocument(doc) : doc.Delete();
            if (bRet && _sActiveDocumentUid == sDocUid)
                ActiveDocumentUid = string.Empty;
            return bRet;
        }

        public bool DeleteDocumentFromID(string[] arrDocUids)
        {
            bool bRet = true;
            foreach (string sUid in arrDocUids)
                bRet &= DeleteDocumentFromID(sUid);
            return bRet;
        }

        public bool DeletePagesFromId(string[] arrPageUids)
        {
            bool bRet = true;
            foreach (string sUid in arrPageUids)
            {
                CPage page = GetPageFromID(sUid);
                if (page == null)
                {
                    bRet = false;
                    continue;
                }
                bRet &= page.Delete();
            }
            return bRet;
        }

        /// <summary>
        /// Deletes the folders of the stack that hold no document.
        /// </summary>
        public BoolResult DeleteEmptyFoldersFromStack(string sStackUid)
        {
            CStack stack = GetStackFromID(sStackUid);
            if (stack == null)
                return new BoolResult { Result = false, Error = new CManageError("Stapel nicht gefunden: " + sStackUid) };

            List<CFolder> empty = stack.ItemCollection.OfType<CFolder>().Where(f => f.ItemCollection.Count == 0).ToList();
            foreach (CFolder folder in empty)
            {
                if (!stack.DeleteFolder(folder))
                    return new BoolResult { Result = false, Error = new CManageError("Mappe konnte nicht gelöscht werden: " + folder.Name) };
            }
            return new BoolResult { Result = true };
        }
        #endregion

        #region Moving
        /// <summary>
        /// Moves pages, documents or folders (by ID) to the target: into it (nPos 0), in front of
        /// it (-1) or behind it (1). Pages go into documents, documents into folders, folders into
        /// stacks; a target of the same kind places the items next to it.
        /// </summary>
        public bool Move(string[] arrIds, string sTargetUid, int nPos)
        {
            if (arrIds == null || arrIds.Length == 0 || string.IsNullOrEmpty(sTargetUid))
                return false;
            bool bRet = true;
            BeginUpdate();
            try
            {
                foreach (string sId in arrIds)
                {
                    CPage page = GetPageFromID(sId);
                    if (page != null)
                    {
                        bRet &= MovePage(page, sTargetUid, nPos);
                        continue;
                    }
                    CCapUDDocument doc = GetDocumentFromID(sId);
                    if (doc != null)
                    {
                        bRet &= MoveDocument(doc, sTargetUid, nPos);
                        continue;
                    }
                    CFolder folder = GetFolderFromID(sId);
                    if (folder != null)
                    {
                        bRet &= MoveFolder(folder, sTargetUid, nPos);
                        continue;
                    }
                    bRet = false;
                }
            }
            finally
            {
                EndUpdate();
            }
            return bRet;
        }

        /// <summary>
        /// Moves the documents into the folder, starting at position nPos (1-based; past the end appends).
        /// </summary>
        public bool SwapFolderToFolder(string[] arrDocIds, string sFolderUid, int nPos)
        {
            CFolder folder = GetFolderFromID(sFolderUid);
            if (folder == null || arrDocIds == null)
                return false;
            int nInsert = nPos;
            foreach (string sId in arrDocIds)
            {
                CCapUDDocument doc = GetDocumentFromID(sId);
                if (doc == null)
                    return false;
                folder.AddDocument(doc, nInsert++);
            }
            return true;
        }

        private static int Place(int nTargetPos, int nPos)
        {
            return nPos < 0 ? nTargetPos : nTargetPos + 1;
        }

        private bool MovePage(CPage page, string sTargetUid, int nPos)
        {
            CCapUDDocument source = GetDocumentFromID(page.Data.HEFT_ID);
            if (source == null)
                return false;
            CCapUDDocument target = GetDocumentFromID(sTargetUid);
            int nTargetPos;
            if (target != null)
            {
                nTargetPos = target.ItemCollection.Count + 1;
            }
            else
            {
                CPage targetPage = GetPageFromID(sTargetUid);
                if (targetPage == null)
                    return false;
                target = GetDocumentFromID(targetPage.Data.HEFT_ID);
                if (target == null)
                    return false;
                nTargetPos = Place(targetPage.Data.POS, nPos);
            }
            return source.MovePage(page, target, nTargetPos);
        }

        private bool MoveDocument(CCapUDDocument doc, string sTargetUid, int nPos)
        {
            CFolder target = GetFolderFromID(sTargetUid);
            if (target != null)
            {
                target.AddDocument(doc, -1);
                return true;
            }
            CCapUDDocument targetDoc = GetDocumentFromID(sTargetUid);
            CFolder folder = targetDoc != null ? targetDoc.Parent as CFolder : null;
            if (folder == null)
                return false;
            folder.AddDocument(doc, Place(targetDoc.Pos, nPos));
            return true;
        }

        private bool MoveFolder(CFolder folder, string sTargetUid, int nPos)
        {
            CStack target = GetStackFromID(sTargetUid);
            int nTargetPos;
            if (target != null)
            {
                nTargetPos = target.ItemCollection.Count + 1;
            }
            else
            {
                CFolder targetFolder = GetFolderFromID(sTargetUid);
                target = targetFolder != null ? targetFolder.Parent as CStack : null;
                if (target == null)
                    return false;
                nTargetPos = Place(targetFolder.Pos, nPos);
            }
            CStack source = folder.Parent as CStack;
            if (source != null && source != target)
                source.RemoveFromCollection(folder);
            folder.Edit(target.Guid, folder.Name, nTargetPos, folder.FolderType);
            if (source != target)
            {
                folder.Parent = target;
                target.AddFolder(folder, nTargetPos - 1);
            }
            return true;
        }
        #endregion

        #region Updating
        public void BeginUpdate()
        {
            _nUpdateCount++;
            foreach (CStack stack in _collection.OfType<CStack>())
                stack.BeginUpdate();
        }

        public void EndUpdate()
        {
            if (_nUpdateCount > 0)
                _nUpdateCount--;
            foreach (CStack stack in _collection.OfType<CStack>())
                stack.EndUpdate();
            if (_nUpdateCount == 0)
                OnActiveObjectChanged();
        }

        /// <summary>
        /// Adds the count to the stack's dirty flag in the database and in memory.
        /// </summary>
        public void SetDirty_FlagByStackGuid(string sStackUid, int nCount)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Stapel.AddCountToDirtyFlag(sStackUid, nCount, con);
            }
            CStack stack = GetStackFromID(sStackUid);
            if (stack != null)
                stack.DIRTY_FLAG += nCount;
        }
        #endregion

        #region Helpers
        public static void LogMsg(string sMessage)
        {
            CLogger.WriteLogEntry(LogEntryType.WARNING, sMessage);
        }

        /// <summary>Writes the message with the given entry type, naming the module it comes from.</summary>
        public static void LogMsg(string sMessage, LogEntryType type, UniarchModul modul)
        {
            CLogger.WriteLogEntry(type, "[" + modul + "] " + sMessage);
        }

        /// <summary>Writes the message with the given entry type for this manager's module.</summary>
        public void LogMsg(string sMessage, LogEntryType type)
        {
            LogMsg(sMessage, type, Modul);
        }

        public int ConvertINT32(string sValue, int nDefault)
        {
            int nValue;
            return int.TryParse(sValue, out nValue) ? nValue : nDefault;
        }
        #endregion
    }
}
