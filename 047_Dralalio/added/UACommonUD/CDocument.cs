// CDocument: a document ("Heftung", row of SYS_DMS_HEFT) of the capture tree with its pages; base class
// of CCapUDDocument. The source uses it but does not declare it; written from its callers and its subclass.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using common_cs;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.Context;
using Dralalio.UACommonUD.UADocPrinter;
using UAManagement;
using UAManagement.Capture;
using StackTypes = UAManagement.Capture.Stapel.StackTypes;

namespace Dralalio.UACommonUD
{
    /// <summary>
    /// A document of a folder. Its pages are CPage objects in ItemCollection; its state (archived,
    /// exported, locked, traffic light, SEPA) is kept in DocumentState and written to SYS_DMS_HEFT.
    /// </summary>
    public class CDocument : IStackItem
    {
        protected CSystemContext _SystemContext;
        protected CUserContext _UserContext;
        protected CMandantContext _MandantContext;
        protected string _name = string.Empty;
        protected string _strArchivID = string.Empty;
        protected DocState _docState = new DocState();
        protected List<PageChangedEventArgs> _lstChangedPages = new List<PageChangedEventArgs>();

        private readonly List<object> _collection = new List<object>();
        private IStackItem _parent;
        private string _guid;
        private int _pos;
        private UniarchModul _modul;
        private string _sZielARO = string.Empty;
        private int _nUpdateCount = 0;
        private CDocumentData _data;

        #region Constructors
        public CDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos, string sZielAro)
            : this(guid, name, parent, modul, pos, sZielAro, DocContainerArt.STANDARD)
        {
        }

        public CDocument(string guid, string name, IStackItem parent, UniarchModul modul, int pos, string sZielAro, DocContainerArt art)
        {
            _guid = string.IsNullOrEmpty(guid) ? System.Guid.NewGuid().ToString("N").ToUpper() : guid;
            _name = name ?? string.Empty;
            _modul = modul;
            _pos = pos;
            _sZielARO = sZielAro ?? string.Empty;
            SetParent(parent);

            _data = new CDocumentData
            {
                ID = _guid,
                NAME = _name,
                POS = pos,
                ZIELARO = _sZielARO,
                ERSTELLT = DateTime.Now,
                ERSTELLER = _UserContext != null ? _UserContext.Data.StrKuerzel : string.Empty,
                ART = art,
                MAPPEN_ID = parent != null ? parent.Guid : string.Empty,
                STAPEL_ID = parent != null && parent.Parent != null ? parent.Parent.Guid : string.Empty
            };
            _docState = new DocState(ArchivingState.NOT_ARCHIVED, ExportingState.NOT_EXPORTED, EditingState.UNLOCKED, ThumbSLightState.NONE, SEPA_State.UNDEFINED);
        }

        public CDocument(CDocumentData data, IStackItem parent, UniarchModul modul, bool bAutoOCR, bool bAutoAnalyse)
        {
            _data = data ?? new CDocumentData();
            _guid = _data.ID;
            _name = _data.NAME ?? string.Empty;
            _pos = _data.POS;
            _strArchivID = _data.ARCHIVID ?? string.Empty;
            _sZielARO = _data.ZIELARO ?? string.Empty;
            _modul = modul;
            AutoOCR = bAutoOCR;
            AutoAnalyse = bAutoAnalyse;
            SetParent(parent);
            _docState = new DocState((ArchivingState)_data.STAT_ARC, ToExportingState(_data.STAT_EXP_FIBU, _data.STAT_EXP_DMS),
                                     (EditingState)_data.STAT_GESP, (ThumbSLightState)_data.SIGNAL_STATE, (SEPA_State)_data.SEPA_STATE);
        }

        private void SetParent(IStackItem parent)
        {
            _parent = parent;
            if (parent != null)
            {
                _SystemContext = parent.SystemContext;
                _UserContext = parent.UserContext;
                _MandantContext = parent.MandantContext;
            }
        }

        private static ExportingState ToExportingState(int nFibu, int nDms)
        {
            if (nFibu != 0 && nDms != 0) return ExportingState.DMS_FIBU_EXPORTED;
            if (nFibu != 0) return ExportingState.FIBU_EXPORTED;
            if (nDms != 0) return ExportingState.DMS_EXPORTED;
            return ExportingState.NOT_EXPORTED;
        }
        #endregion

        #region Events
        public event EventHandler<DocChangedEventArgs> DocModified;
        public event EventHandler<DocStateChangedEventArgs> DocStateChanged;

        /// <summary>
        /// Raises DocModified, unless messages are suppressed; while updating, the page changes are
        /// collected and reported once by EndUpdate.
        /// </summary>
        protected virtual void OnDocModified(DocChangedEventArgs args)
        {
            if (SuspressMessage)
                return;
            if (_nUpdateCount > 0)
            {
                if (args != null && args.ChangedPages != null)
                    _lstChangedPages.AddRange(args.ChangedPages);
                return;
            }
            DocModified?.Invoke(this, args);
        }

        protected virtual void OnDocStateChanged()
        {
            if (SuspressMessage)
                return;
            CStack stack = GetStack();
            DocStateChanged?.Invoke(this, new DocStateChangedEventArgs(_docState, Guid, stack != null ? stack.Guid : string.Empty));
        }

        /// <summary>Reports the given state change of the document.</summary>
        protected virtual void OnDocStateChanged(object sender, DocStateChangedEventArgs e)
        {
            if (SuspressMessage)
                return;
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
            if (_nUpdateCount == 0 && _lstChangedPages.Count > 0)
            {
                PageChangedEventArgs[] pages = _lstChangedPages.ToArray();
                _lstChangedPages.Clear();
                OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, pages));
            }
        }
        #endregion

        #region IStackItem
        public string Name { get { return _name; } }
        public CUserContext UserContext { get { return _UserContext; } set { _UserContext = value; } }
        public CSystemContext SystemContext { get { return _SystemContext; } set { _SystemContext = value; } }
        public CMandantContext MandantContext { get { return _MandantContext; } set { _MandantContext = value; } }
        public bool IsFolder { get { return false; } }
        public int Pos { get { return _pos; } set { _pos = value; if (_data != null) _data.POS = value; } }
        public string Guid { get { return _guid; } }
        public bool SuppressMessageBox { get; set; }
        public UniarchModul Modul { get { return _modul; } }
        public IStackItem Parent { get { return _parent; } set { SetParent(value); } }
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
        /// Deletes the pages and the document row and takes the document out of its folder.
        /// </summary>
        public bool Delete(OdbcConnection con)
        {
            foreach (CPage page in _collection.OfType<CPage>().ToList())
            {
                if (!page.Delete(con))
                    return false;
            }
            _collection.Clear();
            CManageError err = UAManagement.Capture.Document.Delete(Guid, Pos, Folder_id, con);
            if (err != null)
                return false;
            CFolder folder = _parent as CFolder;
            if (folder != null)
                folder.RemoveFromCollection(this);
            return true;
        }

        public int SaveToDB(object item)
        {
            IStackItem stackItem = item as IStackItem;
            return stackItem == null ? 0 : stackItem.SaveToDB();
        }

        /// <summary>
        /// Inserts the document row, or updates it if it exists. 0 on success, -1 on failure.
        /// </summary>
        public int SaveToDB()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                CDocumentData data = GetDocumentDataFromObject();
                CDocumentData existing = UAManagement.Capture.Document.GetById(Guid, con);
                CDocumentData result;
                if (existing == null || existing.Error != null || string.IsNullOrEmpty(existing.ID))
                {
                    result = UAManagement.Capture.Document.Create(data.ID, data.MAPPEN_ID, data.NAME, data.STAT_ARC, data.STAT_EXP_FIBU, data.STAT_EXP_DMS,
                        data.STAT_GESP, data.FROM_MULTITIFF, data.HAS_ALL_DATA, data.ERSTELLT, data.ERSTELLER, data.ERROR_FLAG, data.SIGNAL_STATE,
                        data.ARCHIVID, data.ZIELARO, data.PROJEKTNR, data.READ_ONLY, data.LOCKED, data.LOCK_TIME, data.DOCFIX, data.SEPA_STATE,
                        data.GMI_UID, data.WF_HAS_USERNOTE, data.ART, con);
                }
                else
                {
                    result = UAManagement.Capture.Document.Modify(data, con);
                }
                if (result == null || result.Error != null)
                    return -1;
                _data = result;
                _pos = result.POS;
                return 0;
            }
        }

        public int CreateOCR()
        {
            int nRet = 0;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (CPage page in _collection.OfType<CPage>())
                {
                    if (page.FullTextFile != null)
                        continue;
                    if (page.CreateOCRText(_UserContext.Data.StrKuerzel, con))
                        nRet++;
                }
            }
            return nRet;
        }

        public int DeleteOCRText()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                return DeleteOCRText(con);
            }
        }

        public int DeleteOCRText(OdbcConnection con)
        {
            int nRet = 0;
            foreach (CPage page in _collection.OfType<CPage>())
            {
                if (page.FullTextFile != null && page.DeleteFileItem(DOK_ART.FULLTEXT, con))
                    nRet++;
            }
            return nRet;
        }
        #endregion

        #region Data
        public bool SuspressMessage { get; set; }
        public bool AutoOCR { get; set; }
        public bool AutoAnalyse { get; set; }

        /// <summary>HAS_ALL_DATA of the document row: 1 (or 0) when its index data are complete.</summary>
        public int AllData { get { return _data.HAS_ALL_DATA; } set { _data.HAS_ALL_DATA = value; } }

        public string Ersteller { get { return _data.ERSTELLER; } set { _data.ERSTELLER = value; } }
        public DateTime ModifyDate { get; set; } = DateTime.Now;
        public string Stack_id { get { CStack stack = GetStack(); return stack != null ? stack.Guid : _data.STAPEL_ID; } }
        public string Folder_id { get { return _parent != null ? _parent.Guid : _data.MAPPEN_ID; } }
        public string MAPPEN_ID { get { return Folder_id; } }
        public int CountPages { get { return _collection.Count; } }
        public int GMI_UID { get { return _data.GMI_UID; } }
        public bool WF_HAS_USERNOTE { get { return _data.WF_HAS_USERNOTE; } }
        public bool HasChain { get { return _data.HAS_CHAIN; } set { _data.HAS_CHAIN = value; } }
        public bool HasERAnno { get { return _data.HAS_ERANNO; } set { _data.HAS_ERANNO = value; } }
        public int? KositCountErr { get { return _data.KositCountErr; } set { _data.KositCountErr = value; } }
        public int? KositCountWarn { get { return _data.KositCountWarn; } set { _data.KositCountWarn = value; } }
        public DocContainerArt RG_Art { get { return _data.ART; } }
        public bool DOCFIX { get { return _data.DOCFIX; } }
        public bool ReadOnly { get { return _data.READ_ONLY; } set { _data.READ_ONLY = value; } }

        public int ERROR_FLAG
        {
            get { return _data.ERROR_FLAG; }
            set { _data.ERROR_FLAG = value; }
        }

        public string ArchivID { get { return _strArchivID; } }

        /// <summary>
        /// Target archive of the document; stored at once.
        /// </summary>
        public string ZielARO
        {
            get { return _sZielARO; }
            set
            {
                _sZielARO = value ?? string.Empty;
                _data.ZIELARO = _sZielARO;
                if (_SystemContext == null)
                    return;
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    UAManagement.Capture.Document.SetZIELARO_ByHeftID(Guid, _sZielARO, con, false);
                }
            }
        }

        public void SetNewArchivID(string sArchivID)
        {
            _strArchivID = sArchivID ?? string.Empty;
            _data.ARCHIVID = _strArchivID;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                UAManagement.Capture.Document.SetNewARCHIVID_ByHeftID(Guid, _strArchivID, con, false);
            }
        }

        public CStackManager StackManager
        {
            get
            {
                CStack stack = GetStack();
                return stack != null ? stack.StackManager : null;
            }
        }

        public CStack GetStack()
        {
            IStackItem item = _parent;
            while (item != null && !(item is CStack))
                item = item.Parent;
            return item as CStack;
        }

        public StackTypes StackTyp
        {
            get
            {
                CStack stack = GetStack();
                return stack != null ? stack.StackType : StackTypes.CUSTOM;
            }
        }

        public List<PAGE_UNION> DocPages
        {
            get { return _collection.OfType<CPage>().Select(p => p.GetAs_PAGE_UNION()).ToList(); }
        }

        public CDocumentData GetDocumentDataFromObject()
        {
            _data.ID = Guid;
            _data.NAME = _name;
            _data.POS = _pos;
            _data.MAPPEN_ID = Folder_id;
            _data.STAPEL_ID = Stack_id;
            _data.ARCHIVID = _strArchivID;
            _data.ZIELARO = _sZielARO;
            _data.STAT_ARC = (int)_docState.ArchivingState;
            _data.STAT_GESP = (int)_docState.EditingState;
            _data.SIGNAL_STATE = (int)_docState.SignalLightState;
            _data.STAT_EXP_FIBU = (_docState.ExportingState == ExportingState.FIBU_EXPORTED || _docState.ExportingState == ExportingState.DMS_FIBU_EXPORTED) ? 1 : 0;
            _data.STAT_EXP_DMS = (_docState.ExportingState == ExportingState.DMS_EXPORTED || _docState.ExportingState == ExportingState.DMS_FIBU_EXPORTED) ? 1 : 0;
            return _data;
        }
        #endregion

        #region State
        public DocState DocumentState
        {
            get { return _docState; }
            set
            {
                DocState newState = value ?? new DocState();
                bool bChanged = !newState.Equals(_docState);
                using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    if (newState.ArchivingState != _docState.ArchivingState)
                        UAManagement.Capture.Document.SetStateArchiv(Guid, (int)newState.ArchivingState, con);
                    if (newState.ExportingState != _docState.ExportingState)
                        UAManagement.Capture.Document.SetStateExport(Guid, (int)newState.ExportingState, con);
                    if (newState.EditingState != _docState.EditingState)
                        UAManagement.Capture.Document.SetStateLocked(Guid, (int)newState.EditingState, con);
                    if (newState.SignalLightState != _docState.SignalLightState)
                        UAManagement.Capture.Document.SetSignalState(Guid, (int)newState.SignalLightState, con);
                    if (newState.SepaState != _docState.SepaState)
                        UAManagement.Capture.Document.SetSepaState(Guid, (int)newState.SepaState, con);
                }
                _docState = newState;
                GetDocumentDataFromObject();
                if (bChanged)
                    OnDocStateChanged();
            }
        }

        private DocState CloneState()
        {
            return (DocState)_docState.Clone();
        }

        public ArchivingState ArchivStatus
        {
            get { return _docState.ArchivingState; }
            set { DocState s = CloneState(); s.ArchivingState = value; DocumentState = s; }
        }

        public ExportingState ExportStatus
        {
            get { return _docState.ExportingState; }
            set { DocState s = CloneState(); s.ExportingState = value; DocumentState = s; }
        }

        public EditingState GesperrtStatus
        {
            get { return _docState.EditingState; }
            set { DocState s = CloneState(); s.EditingState = value; DocumentState = s; }
        }

        public ThumbSLightState SignalLightState
        {
            get { return _docState.SignalLightState; }
            set { DocState s = CloneState(); s.SignalLightState = value; DocumentState = s; }
        }

        public SEPA_State SepaStatus
        {
            get { return _docState.SepaState; }
            set { DocState s = CloneState(); s.SepaState = value; DocumentState = s; }
        }

        /// <summary>
        /// Sets the read-only flag in the database and reports the change as a state change.
        /// </summary>
        public bool SetReadonlyWithNotify(bool bReadOnly)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                BoolResult res = UAManagement.Capture.Document.SetREAD_ONLY_ByHeftID(Guid, bReadOnly, con, false);
                if (!BoolResult.ToBool(res))
                    return false;
            }
            bool bChanged = _data.READ_ONLY != bReadOnly;
            _data.READ_ONLY = bReadOnly;
            if (bChanged)
                OnDocStateChanged();
            return true;
        }

        public bool SetDocFix(bool bDocFix)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                BoolResult res = UAManagement.Capture.Document.SetDOCFIX_ByHeftID(Guid, bDocFix, con, false);
                if (!BoolResult.ToBool(res))
                    return false;
            }
            bool bChanged = _data.DOCFIX != bDocFix;
            _data.DOCFIX = bDocFix;
            if (bChanged)
                OnDocStateChanged();
            return true;
        }

        public bool SetErrorFlag(bool bError)
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                if (UAManagement.Capture.Document.SetErrorFlag(Guid, bError ? 1 : 0, con) < 0)
                    return false;
            }
            bool bChanged = _data.ERROR_FLAG != (bError ? 1 : 0);
            _data.ERROR_FLAG = bError ? 1 : 0;
            if (bChanged)
                OnDocStateChanged();
            return true;
        }

        /// <summary>
        /// A document may be deleted when it is neither locked, read-only nor fixed.
        /// </summary>
        public bool AllowDelete()
        {
            return _docState.EditingState != EditingState.LOCKED && !ReadOnly && !DOCFIX;
        }
        #endregion

        #region Pages
        /// <summary>
        /// Adds a page. A page loaded from the database (bLoaded) is only added; a new one is
        /// reported as created.
        /// </summary>
        public void Add(CPage page, bool bLoaded)
        {
            _collection.Add(page);
            if (!bLoaded)
                OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid,
                    new[] { new PageChangedEventArgs(CONTAINER_ACTION.CREATED, PAGE_ACTION.NONE, Guid, page.Data.SYS_ID) }));
        }

        /// <summary>
        /// Moves a page of this document to position nPos of the target document (also in the database).
        /// </summary>
        public bool MovePage(CPage page, CDocument target, int nPos)
        {
            if (page == null || target == null)
                return false;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                if (!page.MoveTo(target, nPos, con))
                    return false;
            }
            _collection.Remove(page);
            int nIndex = Math.Max(0, Math.Min(nPos - 1, target._collection.Count));
            target._collection.Insert(nIndex, page);
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid,
                new[] { new PageChangedEventArgs(CONTAINER_ACTION.DELETED, PAGE_ACTION.NONE, Guid, page.Data.SYS_ID) }));
            target.OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, target.Guid,
                new[] { new PageChangedEventArgs(CONTAINER_ACTION.CREATED, PAGE_ACTION.NONE, target.Guid, page.Data.SYS_ID) }));
            return true;
        }

        /// <summary>
        /// Checks the mandatory index fields (UC documents by the capture rules, the others by the
        /// document rules).
        /// </summary>
        public int PruefePflichtfelder()
        {
            CCapUDDocument cap = this as CCapUDDocument;
            if (cap == null)
                return 0;
            if (Modul == UniarchModul.UC)
            {
                cap.PruefePflichtfelderUC();
                return 1;
            }
            return cap.PruefePflichtfelderUD();
        }

        /// <summary>
        /// Removes blank pages, the limit being the client's (else the user's) blank page size.
        /// </summary>
        public int RemoveBlankPages()
        {
            int nLen = _MandantContext != null ? _MandantContext.Data.LEERDOK : _UserContext.Data.LEERDOK;
            return RemoveBlankPages(nLen);
        }

        /// <summary>
        /// Deletes the pages whose page file is smaller than ldLenBlankPages bytes; returns how many.
        /// A limit of 0 or less removes nothing.
        /// </summary>
        public int RemoveBlankPages(long ldLenBlankPages)
        {
            if (ldLenBlankPages <= 0)
                return 0;
            List<CPage> blank = _collection.OfType<CPage>()
                .Where(p => p.DocFile != null && p.DocFile.Data != null && p.DocFile.Data.FILESIZE < ldLenBlankPages).ToList();
            if (blank.Count == 0)
                return 0;
            List<PageChangedEventArgs> changed = new List<PageChangedEventArgs>();
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (CPage page in blank)
                {
                    if (!page.Delete(con))
                        continue;
                    _collection.Remove(page);
                    changed.Add(new PageChangedEventArgs(CONTAINER_ACTION.DELETED, PAGE_ACTION.NONE, Guid, page.Data.SYS_ID));
                }
                int nPos = 1;
                foreach (CPage page in _collection.OfType<CPage>())
                {
                    if (page.Data.POS != nPos)
                        CPage.SetPOS_ByPageID(page.Data.SYS_ID, nPos, con, false);
                    page.Data.POS = nPos++;
                }
            }
            if (changed.Count > 0)
                OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, changed.ToArray()));
            return changed.Count;
        }

        public int Rename(string sNewName)
        {
            string sName = UAManagement.Helpers.CHelpFunctions.TruncateString(sNewName, 63);
            int nRet;
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                nRet = UAManagement.Capture.Document.Rename(Guid, sName, con);
            }
            _name = sName;
            _data.NAME = sName;
            OnDocModified(new DocChangedEventArgs(CONTAINER_ACTION.RENAMED, Guid));
            return nRet;
        }

        /// <summary>
        /// Reads the document row again (name, position, archive ID, target archive and state).
        /// </summary>
        public void Reload()
        {
            using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                Reload(con);
            }
        }

        public void Reload(OdbcConnection con)
        {
            CDocumentData data = UAManagement.Capture.Document.GetById(Guid, con);
            if (data == null || data.Error != null)
                return;
            _data = data;
            _name = data.NAME ?? string.Empty;
            _pos = data.POS;
            _strArchivID = data.ARCHIVID ?? string.Empty;
            _sZielARO = data.ZIELARO ?? string.Empty;
            _docState = new DocState((ArchivingState)data.STAT_ARC, ToExportingState(data.STAT_EXP_FIBU, data.STAT_EXP_DMS),
                                     (EditingState)data.STAT_GESP, (ThumbSLightState)data.SIGNAL_STATE, (SEPA_State)data.SEPA_STATE);
        }

        public void PrintStapling(IntPtr Handle, System.Drawing.Printing.PrinterSettings Printer_Settings, bool bShowPrintOptionsDialog)
        {
            PrintingModus? filter = null;
            if (bShowPrintOptionsDialog)
                filter = DlgPrintOptionss.GetUserPrintFilterSettings(_UserContext, Modul, false, false);
            PrintStapling(Handle, filter, Printer_Settings);
        }

        public void PrintStapling(IntPtr Handle, PrintingModus? PrintFilter)
        {
            PrintStapling(Handle, PrintFilter, new System.Drawing.Printing.PrinterSettings());
        }

        public void PrintStapling(IntPtr Handle)
        {
            PrintStapling(Handle, (PrintingModus?)null, new System.Drawing.Printing.PrinterSettings());
        }

        public void PrintStapling(IntPtr Handle, PrintingModus? PrintFilter, System.Drawing.Printing.PrinterSettings Printer_Settings)
        {
            PrintingModus? filter = PrintFilter;
            if (!filter.HasValue)
                filter = DlgPrintOptionss.GetUserPrintFilterSettings(_UserContext, Modul, false, false);
            CPrinter printer = new CPrinter(_UserContext, filter.Value, Printer_Settings, Handle, Modul);
            printer.Export(this);
        }
        #endregion

        #region Static access
        public static CDocumentData GetDocumentData(UAManagement.Context.CBaseSystemContext baseContext, string sDocId)
        {
            using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
            {
                con.Open();
                CDocumentData data = UAManagement.Capture.Document.GetById(sDocId, con);
                return data == null || data.Error != null || string.IsNullOrEmpty(data.ID) ? null : data;
            }
        }

        /// <summary>
        /// Creation date of the file of the document's first page, or null.
        /// </summary>
        public static DateTime? GetFirstPageFileCreationDate(string sDocId, OdbcConnection con)
        {
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            using (OdbcCommand cmd = new OdbcCommand("SELECT SYS_DMS_DOC.ERSTELLT FROM SYS_DMS_PAGES INNER JOIN SYS_DMS_DOC ON SYS_DMS_DOC.PAGE_ID = SYS_DMS_PAGES.SYS_ID WHERE SYS_DMS_PAGES.HEFT_ID = ? AND SYS_DMS_DOC.ART = 0 ORDER BY SYS_DMS_PAGES.POS", con))
            {
                cmd.Parameters.AddWithValue("", sDocId);
                object o = cmd.ExecuteScalar();
                DateTime dt;
                if (o == null || o == DBNull.Value || !DateTime.TryParse(o.ToString(), out dt))
                    return null;
                return dt;
            }
        }

        /// <summary>
        /// Deletes the document with its pages and files from the database.
        /// </summary>
        public static BoolResult DeleteFinally(string sDocId, UAManagement.Context.CBaseSystemContext baseContext)
        {
            BoolResult result = new BoolResult { Result = false };
            try
            {
                using (OdbcConnection con = new OdbcConnection(baseContext.ConContext.ConnStrUD))
                {
                    con.Open();
                    CDocumentData data = UAManagement.Capture.Document.GetById(sDocId, con);
                    foreach (string sPageId in UAManagement.Capture.Document.GetPageIDs(sDocId, con) ?? new string[0])
                    {
                        CPage page = CPage.GetFromId(baseContext, sPageId);
                        if (page != null && !page.Delete(con))
                        {
                            result.Error = new CManageError("Seite konnte nicht gelöscht werden: " + sPageId);
                            return result;
                        }
                    }
                    CManageError err = data != null && data.Error == null
                        ? UAManagement.Capture.Document.Delete(data, con)
                        : UAManagement.Capture.Document.DeleteWithoutRenumber(sDocId, con);
                    if (err != null)
                    {
                        result.Error = err;
                        return result;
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

        public static CWFInstanceInfo[] GetDocumentHistoryData(CSystemContext systemContext, string sDocId)
        {
            return new WorkflowManager(systemContext).GetWFInstanceInfoFromDocID(sDocId);
        }

        public static CWFInstanceInfo[] GetDocumentHistoryData(CSystemContext systemContext, string sDocId, OdbcConnection con)
        {
            return GetDocumentHistoryData(systemContext, sDocId);
        }

        public static CWFInstanceInfo[] GetDocumentHistoryDataFromArchivId(CSystemContext systemContext, string sArchivId, OdbcConnection con)
        {
            return new WorkflowManager(systemContext).GetWFInstanceInfoFromArchivId(sArchivId);
        }

        /// <summary>
        /// History entries of the workflows run on the archived document, up to its archiving time.
        /// </summary>
        public static CWFHistoryEntry[] GetDocumentHistoryDataByArchivIdErstellt(string sArchivId, DateTime dtArchived, OdbcConnection con)
        {
            List<CWFHistoryEntry> list = new List<CWFHistoryEntry>();
            if (con.State != System.Data.ConnectionState.Open)
                con.Open();
            string sql = "SELECT GUID, WF_ID, KUERZEL, DOC_ID, TIME_STEMP, ANMERKUNG, ENTRYTYPE, USERINFO FROM SYS_DMS_HISTORY " +
                         "WHERE WF_ID IN (SELECT WF_INSTANCEID FROM SYS_WF_ARC WHERE DOC_ARCHIVID = ?) AND TIME_STEMP <= ? ORDER BY TIME_STEMP";
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                cmd.Parameters.AddWithValue("", sArchivId);
                cmd.Parameters.AddWithValue("", dtArchived);
                using (OdbcDataReader rd = cmd.ExecuteReader())
                {
                    while (rd.Read())
                    {
                        CWFHistoryEntry e = new CWFHistoryEntry();
                        e.GUID = rd["GUID"].ToString();
                        e.WF_INSTANCE_ID = rd["WF_ID"].ToString();
                        e.KUERZEL = rd["KUERZEL"].ToString();
                        e.DOC_ID = rd["DOC_ID"].ToString();
                        e.TEXT = rd["ANMERKUNG"].ToString();
                        e.UserInfo = rd["USERINFO"].ToString();
                        int nType;
                        if (int.TryParse(rd["ENTRYTYPE"].ToString(), out nType))
                            e.EntryType = ToEnum(e.EntryType, nType);
                        DateTime dt;
                        e.TIME_STAMP = DateTime.TryParse(rd["TIME_STEMP"].ToString(), out dt) ? dt : new DateTime(1900, 1, 1);
                        list.Add(e);
                    }
                }
            }
            return list.ToArray();
        }

        private static T ToEnum<T>(T sample, int nValue) where T : struct
        {
            return (T)Enum.ToObject(typeof(T), nValue);
        }
        #endregion
    }
}
