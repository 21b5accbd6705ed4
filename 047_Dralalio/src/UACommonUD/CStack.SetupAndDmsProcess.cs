/*
 * Sets up a stack, either from a stored CStackData row or from fresh values, and turns its folders
 * or loose documents into DMS processes chosen in a dialog. Both constructors go through
 * Initialize, which requires a non-null parent and takes the user, system and mandant contexts
 * from it. Each DMS entry point shows an order dialog picked by module and does nothing unless the
 * user confirms with OK. On OK it retypes the folder as DMS, rewrites each document's index and
 * target ARO whenever the target client differs, and removes the folder from this stack. It then
 * reports the change and raises OnDMSProcessCreated. Folder change notifications are raised
 * through OnStackModified, or queued in _lstChangedFolder under a lock while the stack is
 * updating.
 */
using System;
using System.Collections.Generic;
using UAManagement.Context;
using common_cs;
using Dralalio.DB;
using System.Windows.Forms;
using System.Data.Odbc;
using UAManagement.Helpers;
using Dralalio.UACommon;
using Dralalio.Context;
using static UAManagement.Capture.Stapel;

namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Target ARO string of the stack, taken unchanged from the sARO argument of Initialize.
        /// </summary>
        private string _sARO = string.Empty;
        private string _sMaskId = string.Empty;
        private StackTypes _enStackType = StackTypes.CUSTOM;
        private byte _HLS_Value = 210;
        private string _stackTypeDescription = "";

        private CUserContext _UserContext = null;
        private CSystemContext _SystemContext = null;
        private CMandantContext _MandantContext = null;
        private string _connect = string.Empty;
        private string _guid = string.Empty;
        private int _lo_id = 0;
        private int _nCountFolder = 0;
        private bool bIsLoaded = false;
        private string _strBuPeriode = string.Empty;
        private bool _bAutoOCR = false;
        private bool _bAutoAnalyse = false;
        private int _nCountDocuments = 0;
        private int _nCountPages = 0;
        private bool _bSupressMessage = false;
        private string _sUeberwachungsPath = string.Empty;
        private bool _Activ = false;
        /// <summary>
        /// Lock shared by both AddFolderChangedEventArgsWithLock overloads, so that concurrent adds
        /// never touch the non-thread-safe List&lt;T&gt; at the same time.
        /// </summary>
        private readonly object _lockAddFolderChangedEventArgs = new object();
        private IStackItem _parent = null;
        private bool _bIsUpdating = false;
        /// <summary>
        /// Folder change arguments queued while Updating is true, instead of being raised at once.
        /// Created in Initialize, so it is null until a constructor has run.
        /// </summary>
        private List<FolderChangedEventArgs> _lstChangedFolder = null;
        private bool _bShowExpFileCountExceedsMsg = true;
        private bool inProcess = true;
        private string _name = string.Empty;
        private string _kuerzel = string.Empty;
        private string _description = string.Empty;
        private string _strErsteller = string.Empty;
        private DateTime _Erstellt = DateTime.Now;
        private DateTime _dtModifyDate = DateTime.Now;
        private UniarchModul _modul = UniarchModul.UNDEFINED;
        private bool _SuppressMessageBox = false;

        /// <summary>
        /// Rebuilds a stack from its stored row. MODUL and ART are cast to their enums, and the
        /// stored POS is passed through so the saved position is kept. PARENT must not be null, or
        /// Initialize throws ArgumentException.
        /// </summary>
        public CStack(CStackData StackData)
        {
            Initialize(StackData.ID,
                       StackData.NAME,
                       StackData.BESCHREIBUNG,
                       (UniarchModul)StackData.MODUL,
                       StackData.LO_ID,
                       StackData.PARENT,
                       (StackTypes)StackData.ART,
                       StackData.POS,
                       StackData.ERSTELLT,
                       StackData.ERSTELLER,
                       StackData.ARO,
                       StackData.MASK_ID,
                       StackData.PK_NR,
                       StackData.DIRTY_FLAG);
        }

        /// <summary>
        /// Creates a new custom stack. Passing -1 as position appends it after the manager's
        /// existing stacks, and the empty kuerzel is replaced by the current user's. An empty guid
        /// makes Initialize generate one. PK_NR starts at -1 and the dirty flag at 0.
        /// </summary>
        public CStack(string guid, string Name, string beschreibung, UniarchModul modul, int lo_id, IStackItem parent)
        {
            Initialize(guid, Name, beschreibung, modul, lo_id, parent, StackTypes.CUSTOM, -1, DateTime.Now, string.Empty, string.Empty, string.Empty, -1, 0);
        }

        /// <summary>
        /// Stapel IsActiv
        /// </summary>
        public bool Activ
        {
            get { return _Activ; }
            // Turning the stack on subscribes to the user's accessible-ARO change event, and
            // turning it off unsubscribes. Removing with a new delegate works because delegates
            // with the same target and method compare equal.
            set
            {
                // Leaving early when the value does not change prevents a second subscription,
                // which would make the handler run twice per event, and prevents an unsubscribe
                // that was never paired with a subscribe.
                if (_Activ == value)
                    return;

                if (value)
                    _UserContext.UserAccessibleCapAROsChanged += new EventHandler<EventArgs>(_UserContext_UserAccessibleCapAROsChanged);
                else
                    _UserContext.UserAccessibleCapAROsChanged -= new EventHandler<EventArgs>(_UserContext_UserAccessibleCapAROsChanged);

                _Activ = value;
            }
        }

        /// <summary>
        /// Initialisiert diese Klasse
        /// </summary>
        /// <param name="guid">Guid es Stapels</param>
        /// <param name="Name">Name des Stapels</param>
        /// <param name="beschreibung">Beschreibung des Stapels</param>
        private void Initialize(string guid, string Name, string beschreibung, UniarchModul modul, int lo_id, IStackItem parent, StackTypes stackType, int nPos, DateTime dtErstellt, string sKuerzel, string sARO, string sMASKNAME, long nPK_NR, int nDirtyFlag)
        {
            // The parent is checked before anything else, because the three contexts and, later,
            // the position are all read through it.
            if (parent == null)
            {
                throw (new ArgumentException("CStack : \nParameter : parent darf nicht null sein"));
            }

            // The contexts are shared with the parent rather than created here. _UserContext is
            // needed a few lines below for the default kuerzel.
            _UserContext = parent.UserContext;
            _SystemContext = parent.SystemContext;
            _MandantContext = parent.MandantContext;
            _enStackType = stackType;

            // The name is passed through CHelpFunctions.TruncateString with a limit of 63. The
            // description is stored unchanged.
            _name = CHelpFunctions.TruncateString(Name, 63);
            _description = beschreibung;
            _modul = modul;
            _lo_id = lo_id;

            _sARO = sARO;
            _sMaskId = sMASKNAME;
            PK_NR = nPK_NR;
            DIRTY_FLAG = nDirtyFlag;

            // A null or empty kuerzel falls back to the abbreviation of the logged-in user.
            if (string.IsNullOrEmpty(sKuerzel))
                _kuerzel = _UserContext.Data.StrKuerzel;
            else
                _kuerzel = sKuerzel;

            // A missing guid is replaced by a new GUID with its hyphens removed and its letters
            // upper-cased, which gives 32 hexadecimal characters.
            if (string.IsNullOrEmpty(guid))
            {
                _guid = System.Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            }
            else
                _guid = guid;

            _parent = parent;



            // A position of -1 means "append": with 3 stacks already in the manager, this one gets
            // position 4. This path needs Parent to be a CStackManager, because StackManager is
            // null otherwise.
            if (nPos == -1)
                _pos = StackManager.ItemCollection.Count + 1;
            else
                _pos = nPos;

            // Starts with an empty item collection. Folders are added later through the collection
            // methods of this class.
            _collection = new System.Collections.Generic.List<object>();

            _lstChangedFolder = new List<FolderChangedEventArgs>();
        }

        /// <summary>
        /// Queues several folder changes in one locked call. The whole batch is added under a
        /// single lock.
        /// </summary>
        private void AddFolderChangedEventArgsWithLock(FolderChangedEventArgs[] args)
        {
            lock (_lockAddFolderChangedEventArgs)
            {
                _lstChangedFolder.AddRange(args);
            }
        }
        /// <summary>
        /// Single-item form of the queueing method above, using the same lock.
        /// </summary>
        private void AddFolderChangedEventArgsWithLock(FolderChangedEventArgs args)
        {
            lock (_lockAddFolderChangedEventArgs)
            {
                _lstChangedFolder.Add(args);
            }
        }


        /// <summary>
        /// Runs when the set of CAP AROs the user may access changes, and only while Activ is true.
        /// Only stacks of the portal module react. Each document whose ZielARO is not among the
        /// accessible AROs becomes read-only, and every other document is unlocked.
        /// </summary>
        private void _UserContext_UserAccessibleCapAROsChanged(object sender, EventArgs e)
        {
            foreach (CFolder mappe in ItemCollection)
            {
                foreach (CDocument dc in mappe.ItemCollection)
                {
                    try
                    {
                        if (Modul == UniarchModul.PORTAL_MODUL)
                        {
                            bool readOnlyStatus = dc.ReadOnly;
                            // The ARO lookup ignores case. A document with a null or empty ZielARO
                            // always takes the unlock branch. A document with
                            // "MANDANTEN:00000042:RECHNUNGEN" that the user can no longer access
                            // is set to read-only.
                            if (!string.IsNullOrEmpty(dc.ZielARO) && !CHelpFunctions.ContainsKeyNonCasesensitive(_UserContext.Data.UserAccessibleCapAROs, dc.ZielARO))
                            {
                                // SetReadonlyWithNotify is only called when the state actually
                                // changes, so documents that are already correct send no
                                // notification.
                                if (readOnlyStatus == false)
                                {
                                    dc.SetReadonlyWithNotify(true);
                                }
                            }
                            else
                            {
                                if (readOnlyStatus == true)
                                {
                                    dc.SetReadonlyWithNotify(false);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one document is written to the console and the loop moves
                        // on to the next document.
                        Console.WriteLine(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Das Elternelement des Stapels.
        /// </summary>
        public IStackItem Parent
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Die Gruid aus der Datenbank
        /// </summary>
        public string Guid
        {
            get
            {
                return _guid;
            }
        }

        #region public int Kanzlei
        /// <summary>
        /// Set only through the internal SetKanzlei. It stays 0 until that is called.
        /// </summary>
        private int _nKanzlei = 0;
        public int Kanzlei
        {
            get
            {
                return _nKanzlei;
            }
        }

        internal void SetKanzlei(int nKanzlei)
        {
            _nKanzlei = nKanzlei;
        }
        #endregion

        #region public int BetriebNr
        /// <summary>
        /// Set only through the internal SetBetriebNr. It stays 0 until that is called.
        /// </summary>
        private int _nBetriebNr = 0;
        public int BetriebNr
        {
            get
            {
                return _nBetriebNr;
            }
        }

        internal void SetBetriebNr(int nBetriebNr)
        {
            _nBetriebNr = nBetriebNr;
        }
        #endregion

        #region public int Lo_id
        public int Lo_id
        {
            get
            {
                return _lo_id;
            }
        }
        #endregion

        #region public CStackManager StackManager
        /// <summary>
        /// Der übergeordnete CStackManager
        /// </summary>
        public CStackManager StackManager
        {
            get
            {
                // Returns null when the parent is some other IStackItem. Every caller that
                // dereferences StackManager therefore depends on the parent being a CStackManager.
                if (this.Parent is CStackManager)
                    return this.Parent as CStackManager;
                else
                    return null;
            }
        }
        #endregion
        /// <summary>
        /// Turns the manager's active folder into a DMS process. The UNITERMINE module gets the UD
        /// dialog, which also receives ExternFibu, and every other module gets the UC dialog. The
        /// method returns true only after OK and a complete run. Cancel returns false, and so does
        /// any exception, for example when no active folder is found.
        /// </summary>
        public Boolean DMSProcessOnActiveFolder()
        {
            try
            {
                CFolder folder = this.StackManager.GetFolderFromID(this.StackManager.ActiveFolderUid);
                UACommonDlg.DlgVorgangsBase dlg = null;
                if (this.Modul == UniarchModul.UNITERMINE_MODUL)
                    dlg = new UACommonDlg.DlgDmsAuftragUD(_SystemContext, _UserContext, _MandantContext, folder.Guid, null, Modul, folder.Name, StackManager.ExternFibu);
                else
                {
                    dlg = new UACommonDlg.DlgDMSAuftragUC(_SystemContext, _UserContext, _MandantContext, folder.Guid, Modul, folder.Name);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The event arguments are built before the folder is removed, with one entry
                    // per folder item, each carrying the DMS uid returned by the dialog.
                    DmsProcessEventArgs[] dmsEvArgs = new DmsProcessEventArgs[folder.ItemCollection.Count];
                    int i = 0;


                    foreach (IStackItem item in folder.ItemCollection)
                    {
                        dmsEvArgs[i] = new DmsProcessEventArgs(item.Guid, dlg.StrDMSUID);
                        i++;
                    }

                    DmsProcessCreatedEventArgs DmsProcessEvArgs = new DmsProcessCreatedEventArgs(Guid, dmsEvArgs);

                    if (dlg is UACommonDlg.DlgDmsAuftragUD)
                    {
                        // For a request (IsAnfrage), every document in the folder is also locked
                        // and made read-only after the folder is retyped as DMS. Otherwise only
                        // the folder is retyped.
                        if ((dlg as UACommonDlg.DlgDmsAuftragUD).IsAnfrage)
                        {
                            folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);

                            foreach (CCapUDDocument cd in folder.ItemCollection)
                            {
                                cd.GesperrtStatus = EditingState.LOCKED;
                                cd.ReadOnly = true;
                            }
                        }
                        else
                            folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);

                        // TargetMandantNr and TargetKanzleiNr are nullable. .Value throws
                        // InvalidOperationException when either is empty, and the outer catch then
                        // returns false.
                        int iKlMandantNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetMandantNr.Value;
                        int iKlKanzleiNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetKanzleiNr.Value;

                        // The index rewrite runs only when the target differs from the current
                        // client. With the current mandant 42 in Kanzlei 1 and the same target, it
                        // is skipped. A different mandant, or the same mandant in another Kanzlei,
                        // triggers it.
                        if (!(this._MandantContext.Data.MandantNr == iKlMandantNr && this._MandantContext.Data.Kanzlei == iKlKanzleiNr))
                        {
                            using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                            {
                                conn.Open();

                                UAManagement.Context.CBaseSystemContext baseCon = this._SystemContext.Data.GetBaseSystemContext();

                                foreach (IStackItem item in folder.ItemCollection)
                                {
                                    // Loads the extended index of one document through the base
                                    // system context, with the constructor flags set as shown.
                                    Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection collection = new UACommon.ExtendedDocIndex.CapIndexCollection(baseCon,
                                                                                                        item.Guid, true, false, false, false, false, false, false, false, false, false, false, false, false, false);

                                    collection.Load();

                                    UAManagement.Helpers.StringKeyValuePaarInfo[] infos = collection.DocIndex.GetInfoData();

                                    List<StringKeyValuePaarInfo> DestInfos = new List<StringKeyValuePaarInfo>();

                                    // Only the keys of the set that matches the active Fibu are
                                    // kept. Every other index entry is dropped when the filtered
                                    // set is written back.
                                    foreach (StringKeyValuePaarInfo info in infos)
                                    {
                                        bool bAdd = false;

                                        if (baseCon.ConContext.Fibu == FIBU.Minovik)
                                        {
                                            bAdd = info.DicKey == "WKZ" || info.DicKey == "Brutto" || info.DicKey == "Belegdatum" ||
                                                        info.DicKey == "Belegfeld1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                        }
                                        else
                                        {
                                            // This is the key set for every accounting system
                                            // other than Minovik. "Fälligkeit" and "U.St.Id"
                                            // appear in both sets.
                                            bAdd = info.DicKey == "SH" || info.DicKey == "Währung" || info.DicKey == "Umsatz" || info.DicKey == "Datum" ||
                                                        info.DicKey == "Belegfeld 1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                        }


                                        if (bAdd)
                                            DestInfos.Add(info);
                                    }

                                    // The filtered set replaces the document's index data and is
                                    // saved at once, one document at a time.
                                    collection.DocIndex.SetInfoData(DestInfos.ToArray());

                                    collection.Save();

                                    CCapUDDocument cDoc = item as CCapUDDocument;

                                    if (cDoc != null)
                                    {
                                        if (iKlKanzleiNr > 0)
                                        {
                                            // The target ARO uses the 8-digit mandant number in
                                            // both branches, and the prefix is chosen by the
                                            // Kanzlei number. Mandant 42 with Kanzlei 3 gives
                                            // "Kanzlei:00000042:RECHNUNGEN", and with Kanzlei 0 it
                                            // gives "MANDANTEN:00000042:RECHNUNGEN".
                                            cDoc.ZielARO = "Kanzlei:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                        }
                                        else
                                            cDoc.ZielARO = "MANDANTEN:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                    }

                                }
                            }
                        }
                    }
                    else
                        folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);


                    // Stack messages are suppressed during removal and reload. The finally block
                    // switches them back on even when a step throws.
                    this.SuspressMessage = true;
                    try
                    {
                    this.RemoveFromCollection(folder);

                    // For the UC dialog with a different target mandant, each document's UD index
                    // entry is deleted and its ZielARO is cleared. This loop still walks
                    // folder.ItemCollection after the folder has left this stack.
                    if (dlg is UACommonDlg.DlgDMSAuftragUC)
                    {
                        int iTargetMandantNr = (dlg as UACommonDlg.DlgDMSAuftragUC).TargetMandantNr.Value;

                        if (this._MandantContext.Data.MandantNr != iTargetMandantNr)
                        {
                            using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                            {
                                conn.Open();
                                foreach (IStackItem item in folder.ItemCollection)
                                {
                                    Dralalio.Common.UDDocIndex.Delete(item.Guid, this._SystemContext, conn);

                                    if (item is CCapUDDocument)
                                    {
                                        CCapUDDocument doc = item as CCapUDDocument;
                                        doc.ZielARO = null;
                                    }

                                }
                            }
                        }

                    }

                    // Reload and Update run inside the suppressed block, so they raise no stack
                    // messages of their own.
                    Reload();
                    Update();
                    }
                    finally
                    {
                        this.SuspressMessage = false;
                    }

                    // If the processed folder was the active one, the manager's active selection
                    // falls back to this stack.
                    if (this.StackManager.ActiveFolderUid.Equals(folder.Guid))
                    {
                        this.StackManager.ActiveStackUid = this.Guid;
                    }

                    // The process event is raised last, after the folder has been removed and the
                    // stack has been reloaded.
                    OnDMSProcessCreated(this, DmsProcessEvArgs);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// Public form with no folder clean-up. No source folders are deleted afterwards.
        /// </summary>
        public bool DMSProcessOnDocuments(string[] strDocumentGuids)
        {
            return DMSProcessOnDocuments(strDocumentGuids, null, null);
        }

        /// <summary>
        /// Gathers the given documents into a new DMS folder and processes it. The folder gets a
        /// fresh 32-digit "N"-format guid and the name "Vorgang". Only the UD dialog receives the
        /// document guids. This method has no catch of its own, so exceptions reach the caller.
        /// Cancel returns false and leaves the documents where they are.
        /// </summary>
        private bool DMSProcessOnDocuments(string[] strDocumentGuids, DelFoldersByIds deleteFolderFunc, string[] strArrFolders2Del)
        {
            CFolder folder = null;
            string strFolderGuid = System.Guid.NewGuid().ToString("N");
            string strFolderName = "Vorgang";
            UACommonDlg.DlgVorgangsBase dlg = null;
            if (this.Modul == UniarchModul.UNITERMINE_MODUL)
                dlg = new UACommonDlg.DlgDmsAuftragUD(_SystemContext, _UserContext, _MandantContext, strFolderGuid, strDocumentGuids, Modul, strFolderName, StackManager.ExternFibu);
            else
            {
                dlg = new UACommonDlg.DlgDMSAuftragUC(_SystemContext, _UserContext, _MandantContext, strFolderGuid, Modul, strFolderName);
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The folder is created in the manager's active stack at position 0, wired to this
                // stack's modified and doc-state handlers, and saved to the database before it is
                // added here.
                folder = new CFolder(strFolderGuid, dlg.Betreff, this.StackManager.ActiveStackUid, 0, this, this.Modul);
                folder.Ersteller = this._UserContext.Data.StrKuerzel;
                folder.FolderType = UAManagement.FolderTypes.DMS;
                folder.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
                folder.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
                folder.SaveToDB();
                this.SuspressMessage = true;
                // Adds the folder with position -1 while stack messages are suppressed.
                this.AddFolder(folder, -1);
                this.SuspressMessage = false;
                folder.StapelGuid = "";
                folder.SuspressMessage = true;
                folder.SuspressMessage = false;

                List<DmsProcessEventArgs> DmsEvArgs = new List<DmsProcessEventArgs>();

                // Built before the documents are moved, so the arguments record the folders and
                // pages each document has at this point. The old folders are reported as
                // CONTENT_CHANGED, and the documents and pages as DELETED.
                System.Collections.Generic.List<FolderChangedEventArgs> changedFolders2Send = BuildFolderArgs(strDocumentGuids, Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.CONTAINER_ACTION.DELETED);

                // With the UC dialog and a different target mandant, the UD index of each document
                // is deleted and its ZielARO is cleared before the move. Guids that
                // GetDocumentFromID cannot resolve still have their index entry deleted.
                if (dlg is UACommonDlg.DlgDMSAuftragUC)
                {
                    int iTargetMandantNr = (dlg as UACommonDlg.DlgDMSAuftragUC).TargetMandantNr.Value;

                    if (this._MandantContext.Data.MandantNr != iTargetMandantNr)
                    {
                        using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();
                            for (int i = 0; i < strDocumentGuids.Length; i++)
                            {
                                Dralalio.Common.UDDocIndex.Delete(strDocumentGuids[i], this._SystemContext, conn);
                                CCapUDDocument doc = this.GetDocumentFromID(strDocumentGuids[i]);

                                if (doc != null)
                                {
                                    doc.ZielARO = null;
                                }

                            }
                        }
                    }

                }

                // The move, the retyping and the folder clean-up run between BeginUpdate and
                // EndUpdate. The finally block ensures EndUpdate is called even if a step throws.
                this.StackManager.BeginUpdate();
                try
                {
                // Moves all given documents into the new folder, starting at position 0.
                this.StackManager.Move(strDocumentGuids, folder.Guid, 0);



                if (dlg is UACommonDlg.DlgDmsAuftragUD)
                {
                    if ((dlg as UACommonDlg.DlgDmsAuftragUD).IsAnfrage)
                    {
                        folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);

                        foreach (CCapUDDocument cd in folder.ItemCollection)
                        {
                            cd.GesperrtStatus = EditingState.LOCKED;
                            cd.ReadOnly = true;
                        }
                    }
                    else
                        folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);


                    // As in the active-folder method, an empty target number makes .Value throw.
                    // Here the exception is not caught in this method.
                    int iKlMandantNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetMandantNr.Value;
                    int iKlKanzleiNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetKanzleiNr.Value;

                    // Same target comparison as in the active-folder method. The rewrite runs
                    // unless both the mandant and the Kanzlei match the current client.
                    if (!(this._MandantContext.Data.MandantNr == iKlMandantNr && this._MandantContext.Data.Kanzlei == iKlKanzleiNr))
                    {
                        using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();

                            UAManagement.Context.CBaseSystemContext baseCon = this._SystemContext.Data.GetBaseSystemContext();

                            for (int i = 0; i < strDocumentGuids.Length; i++)
                            {

                                Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection collection = new UACommon.ExtendedDocIndex.CapIndexCollection(baseCon,
                                                                                                 strDocumentGuids[i], true, false, false, false, false, false, false, false, false, false, false, false, false, false);
                                collection.Load();

                                UAManagement.Helpers.StringKeyValuePaarInfo[] infos = collection.DocIndex.GetInfoData();

                                List<StringKeyValuePaarInfo> DestInfos = new List<StringKeyValuePaarInfo>();

                                foreach (StringKeyValuePaarInfo info in infos)
                                {
                                    bool bAdd = false;


                                    if (baseCon.ConContext.Fibu == FIBU.Minovik)
                                    {
                                        bAdd = info.DicKey == "WKZ" || info.DicKey == "Brutto" || info.DicKey == "Belegdatum" ||
                                                    info.DicKey == "Belegfeld1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                    }
                                    else
                                    {
                                        bAdd = info.DicKey == "SH" || info.DicKey == "Währung" || info.DicKey == "Umsatz" || info.DicKey == "Datum" ||
                                                    info.DicKey == "Belegfeld 1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                    }

                                    if (bAdd)
                                        DestInfos.Add(info);
                                }

                                collection.DocIndex.SetInfoData(DestInfos.ToArray());

                                collection.Save();

                                // The document is looked up again by guid after the move. A guid
                                // that cannot be found still gets its index filtered and saved,
                                // but no ZielARO is set for it.
                                CCapUDDocument cDoc = this.GetDocumentFromID(strDocumentGuids[i]);

                                if (cDoc != null)
                                {
                                    if (iKlKanzleiNr > 0)
                                    {
                                        cDoc.ZielARO = "Kanzlei:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                    }
                                    else
                                        cDoc.ZielARO = "MANDANTEN:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                }

                            }
                        }
                    }
                }
                else
                    folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);


                // The new folder is removed from this stack with stack messages suppressed.
                this.SuspressMessage = true;
                this.RemoveFromCollection(folder);




                this.SuspressMessage = false;
                // Source folders are deleted only when both a callback and a list are supplied, as
                // DMSProcessOnFolders does. A failure here is logged only while first-chance
                // logging is active, under the product name chosen by module, and the process
                // still completes.
                if (deleteFolderFunc != null && strArrFolders2Del != null)
                {
                    try
                    {
                        deleteFolderFunc(strArrFolders2Del);
                    }
                    catch (Exception ex)
                    {
                        if (UAManagement.Logging.FirstChanceExceptionLogger.IsFirstChanceActive)
                            UAManagement.Logging.FirstChanceExceptionLogger.Log("Fehler beim Versuch die leeren Mappen zu löschen.." + System.Environment.NewLine + ex.ToString(),
                                                                                                                                  (Modul == UniarchModul.UNITERMINE_MODUL) ? UAManagement.Logging.ProductName.UniTERMINE : UAManagement.Logging.ProductName.UniCAPTURE);
                    }
                }

                }
                finally
                {
                    this.StackManager.EndUpdate();
                }

                // Outside an update, the folder changes are raised at once as one CONTENT_CHANGED
                // stack event. During an update they are queued for later. Nothing is sent while
                // messages are suppressed.
                if (!Updating)
                {
                    if (!SuspressMessage)
                        OnStackModified(new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, Guid, changedFolders2Send.ToArray()));
                }
                else
                {
                    if (!SuspressMessage)
                        AddFolderChangedEventArgsWithLock(changedFolders2Send.ToArray());
                }


                // One process entry is made per guid passed in, including guids that matched no
                // document.
                foreach (string docGuid in strDocumentGuids)
                {
                    DmsEvArgs.Add(new DmsProcessEventArgs(docGuid, dlg.StrDMSUID));
                }


                DmsProcessCreatedEventArgs DmsProcessEvArgs = new DmsProcessCreatedEventArgs(Guid, DmsEvArgs.ToArray());

                OnDMSProcessCreated(this, DmsProcessEvArgs);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Groups the given documents by parent folder into folder guid, then document guid, then
        /// page SYS_IDs, and turns each group into one FolderChangedEventArgs. For example,
        /// documents A and B in folder F1 and C in F2 give two folder arguments, F1 holding two
        /// document arguments. Each page is tagged with PAGE_ACTION.NONE.
        /// </summary>
        private System.Collections.Generic.List<FolderChangedEventArgs> BuildFolderArgs(string[] strDocumentGuids, Dralalio.Common.CONTAINER_ACTION actionFolder,
                                                                                        Dralalio.Common.CONTAINER_ACTION actionDoc,
                                                                                        Dralalio.Common.CONTAINER_ACTION actionPage)
        {
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>> dicFolders = new Dictionary<string, Dictionary<string, List<string>>>();
            foreach (string strDocGuid in strDocumentGuids)
            {
                // Guids that no document of this stack matches are skipped without notice.
                CCapUDDocument doc = this.GetDocumentFromID(strDocGuid);

                if (doc != null)
                {
                    Dictionary<string, List<string>> dicOsdDocGuids = new Dictionary<string, List<string>>();
                    // When the folder has already been seen, the document is added to that
                    // folder's dictionary. A guid listed twice in the same folder makes
                    // Dictionary.Add throw ArgumentException.
                    if (dicFolders.ContainsKey(doc.Parent.Guid))
                    {
                        if (dicFolders.TryGetValue(doc.Parent.Guid, out dicOsdDocGuids))
                        {
                            List<string> osdDocGuids = new List<string>();
                            dicOsdDocGuids.Add(doc.Guid, osdDocGuids);
                            foreach (CPage p in doc.ItemCollection)
                            {
                                osdDocGuids.Add(p.Data.SYS_ID);
                            }
                        }
                    }
                    else
                    {
                        // First document of a folder: its page ids are collected, and a new
                        // dictionary is registered under the parent folder's guid.
                        List<string> osdDocGuids = new List<string>();
                        foreach (CPage p in doc.ItemCollection)
                        {
                            osdDocGuids.Add(p.Data.SYS_ID);
                        }
                        dicOsdDocGuids.Add(doc.Guid, osdDocGuids);
                        dicFolders.Add(doc.Parent.Guid, dicOsdDocGuids);
                    }
                }

            }
            // Turns the grouped ids into event arguments, applying the three actions passed in to
            // the folder, document and page levels.
            List<FolderChangedEventArgs> args = new List<FolderChangedEventArgs>();
            foreach (KeyValuePair<string, Dictionary<string, System.Collections.Generic.List<string>>> pairFolder in dicFolders)
            {
                List<Dralalio.Common.DocChangedEventArgs> lstDocChanged = new List<Dralalio.Common.DocChangedEventArgs>();
                foreach (KeyValuePair<string, System.Collections.Generic.List<string>> pairDocs in pairFolder.Value)
                {
                    List<PageChangedEventArgs> lstArgs = new List<PageChangedEventArgs>();
                    foreach (string strOsdDocGuid in pairDocs.Value)
                    {
                        lstArgs.Add(new PageChangedEventArgs(actionPage, Dralalio.Common.PAGE_ACTION.NONE, pairDocs.Key, strOsdDocGuid));
                    }
                    lstDocChanged.Add(new Dralalio.Common.DocChangedEventArgs(actionDoc, pairDocs.Key, lstArgs.ToArray()));
                }
                args.Add(new FolderChangedEventArgs(actionFolder, pairFolder.Key, lstDocChanged.ToArray()));
            }
            return args;
        }

        /// <summary>
        /// Moves or edits a folder of this stack. When the target stack guid is not this stack's,
        /// the folder is first taken out of _collection directly, without going through
        /// RemoveFromCollection. An unknown folder guid does nothing.
        /// </summary>
        public void EditFolder(string sStackGuid, string sFolderGuid, string sName, int nPos, UAManagement.FolderTypes type)
        {
            CFolder mappe = GetFolderFromID(sFolderGuid);

            if (mappe != null)
            {
                if (!this.Guid.Equals(sStackGuid))
                {
                    this._collection.Remove(mappe);
                }

                mappe.Edit(sStackGuid, sName, nPos, type);
            }
        }


        /// <summary>
        /// Same process as for the active folder, but for a folder named by guid. The folder is
        /// renamed to the dialog subject, and folder messages, not stack messages, are suppressed
        /// while it is retyped. Its stack id is set to null before the reload. Cancel and any
        /// exception return false.
        /// </summary>
        public bool DMSProcessOnFolder(string strFolderGuid)
        {
            try
            {
                CFolder folder = StackManager.GetFolderFromID(strFolderGuid);
                UACommonDlg.DlgVorgangsBase dlg = null;
                if (this.Modul == UniarchModul.UNITERMINE_MODUL)
                    dlg = new UACommonDlg.DlgDmsAuftragUD(_SystemContext, _UserContext, _MandantContext, folder.Guid, null, Modul, folder.Name, StackManager.ExternFibu);
                else
                {
                    dlg = new UACommonDlg.DlgDMSAuftragUC(_SystemContext, _UserContext, _MandantContext, folder.Guid, Modul, folder.Name);
                }

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    folder.Name = dlg.Betreff;
                    folder.SuspressMessage = true;
                    try
                    {

                    if (dlg is UACommonDlg.DlgDmsAuftragUD)
                    {
                        if ((dlg as UACommonDlg.DlgDmsAuftragUD).IsAnfrage)
                        {
                            folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);

                            foreach (CCapUDDocument cd in folder.ItemCollection)
                            {
                                cd.GesperrtStatus = EditingState.LOCKED;
                                cd.ReadOnly = true;
                            }
                        }
                        else
                            folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);

                        int iKlMandantNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetMandantNr.Value;
                        int iKlKanzleiNr = (dlg as UACommonDlg.DlgDmsAuftragUD).TargetKanzleiNr.Value;

                        if (!(this._MandantContext.Data.MandantNr == iKlMandantNr && this._MandantContext.Data.Kanzlei == iKlKanzleiNr))
                        {
                            using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                            {
                                conn.Open();

                                UAManagement.Context.CBaseSystemContext baseCon = this._SystemContext.Data.GetBaseSystemContext();

                                foreach (IStackItem item in folder.ItemCollection)
                                {
                                    Dralalio.UACommon.ExtendedDocIndex.CapIndexCollection collection = new UACommon.ExtendedDocIndex.CapIndexCollection(baseCon,
                                                                                                        item.Guid, true, false, false, false, false, false, false, false, false, false, false, false, false, false);

                                    collection.Load();

                                    UAManagement.Helpers.StringKeyValuePaarInfo[] infos = collection.DocIndex.GetInfoData();

                                    List<StringKeyValuePaarInfo> DestInfos = new List<StringKeyValuePaarInfo>();

                                    foreach (StringKeyValuePaarInfo info in infos)
                                    {
                                        bool bAdd = false;

                                        if (baseCon.ConContext.Fibu == FIBU.Minovik)
                                        {
                                            bAdd = info.DicKey == "WKZ" || info.DicKey == "Brutto" || info.DicKey == "Belegdatum" ||
                                                        info.DicKey == "Belegfeld1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                        }
                                        else
                                        {
                                            bAdd = info.DicKey == "SH" || info.DicKey == "Währung" || info.DicKey == "Umsatz" || info.DicKey == "Datum" ||
                                                        info.DicKey == "Belegfeld 1" || info.DicKey == "Fälligkeit" || info.DicKey == "U.St.Id";
                                        }


                                        if (bAdd)
                                            DestInfos.Add(info);
                                    }

                                    collection.DocIndex.SetInfoData(DestInfos.ToArray());

                                    collection.Save();

                                    CCapUDDocument cDoc = item as CCapUDDocument;

                                    if (cDoc != null)
                                    {
                                        if (iKlKanzleiNr > 0)
                                        {
                                            cDoc.ZielARO = "Kanzlei:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                        }
                                        else
                                            cDoc.ZielARO = "MANDANTEN:" + iKlMandantNr.ToString("00000000") + ":RECHNUNGEN";
                                    }

                                }
                            }
                        }
                    }
                    else
                        folder.Edit("", dlg.Betreff, folder.Pos, UAManagement.FolderTypes.DMS);


                    }
                    finally
                    {
                        // Folder messages are switched back on even if retyping or the index
                        // rewrite throws. The outer catch then returns false.
                        folder.SuspressMessage = false;
                    }
                    this.RemoveFromCollection(folder);

                    if (dlg is UACommonDlg.DlgDMSAuftragUC)
                    {
                        int iTargetMandantNr = (dlg as UACommonDlg.DlgDMSAuftragUC).TargetMandantNr.Value;

                        if (this._MandantContext.Data.MandantNr != iTargetMandantNr)
                        {
                            using (OdbcConnection conn = new OdbcConnection(this._SystemContext.Data.DBContext.ConnStrUD))
                            {
                                conn.Open();
                                foreach (IStackItem item in folder.ItemCollection)
                                {
                                    Dralalio.Common.UDDocIndex.Delete(item.Guid, this._SystemContext, conn);

                                    if (item is CCapUDDocument)
                                    {
                                        CCapUDDocument doc = item as CCapUDDocument;
                                        doc.ZielARO = null;
                                    }

                                }
                            }
                        }

                    }

                    // Clears the folder's stack reference before Reload, so the reload no longer
                    // counts the folder as part of this stack.
                    this.SetStackIDToNULL(folder.Guid);
                    Reload();
                    Update();
                    // The process arguments are built after Reload and Update, one per item still
                    // held by the folder object.
                    DmsProcessEventArgs[] dmsEvArgs = new DmsProcessEventArgs[folder.ItemCollection.Count];
                    int i = 0;


                    foreach (IStackItem item in folder.ItemCollection)
                    {
                        dmsEvArgs[i] = new DmsProcessEventArgs(item.Guid, dlg.StrDMSUID);
                        i++;
                    }

                    DmsProcessCreatedEventArgs DmsProcessEvArgs = new DmsProcessCreatedEventArgs(Guid, dmsEvArgs);


                    // Removes the folder again with stack messages suppressed, so only the
                    // explicit DELETED event below reports it.
                    this.SuspressMessage = true;
                    this.RemoveFromCollection(folder);
                    this.SuspressMessage = false;

                    if (this.StackManager.ActiveFolderUid.Equals(folder.Guid))
                    {
                        this.StackManager.ActiveStackUid = this.Guid;
                    }

                    // Builds a DELETED event for the folder that lists every document and every
                    // page it contains, so listeners can drop all of them.
                    List<Dralalio.Common.DocChangedEventArgs> lstDocChanged = new List<Dralalio.Common.DocChangedEventArgs>();
                    foreach (CCapUDDocument d in folder.ItemCollection)
                    {
                        List<PageChangedEventArgs> lstArgs = new List<PageChangedEventArgs>();
                        foreach (CPage p in d.ItemCollection)
                        {
                            lstArgs.Add(new PageChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, Dralalio.Common.PAGE_ACTION.NONE, d.Guid, p.Data.SYS_ID));
                        }
                        lstDocChanged.Add(new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, d.Guid, lstArgs.ToArray()));
                    }

                    FolderChangedEventArgs ArgAfterDeleted = new FolderChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.DELETED, folder.Guid, lstDocChanged.ToArray());



                    // Same rule as in the document method: raise at once outside an update, queue
                    // during one, and send nothing while suppressed.
                    if (!Updating)
                    {
                        if (!SuspressMessage)
                            OnStackModified(new StackChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.CONTENT_CHANGED, Guid, ArgAfterDeleted));
                    }
                    else
                    {
                        if (!SuspressMessage)
                            AddFolderChangedEventArgsWithLock(ArgAfterDeleted);
                    }


                    OnDMSProcessCreated(this, DmsProcessEvArgs);
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Processes several folders as one DMS process by collecting their documents and handing
        /// them to the document method. Empty folders add no documents and are not put on the list
        /// for deletion. Any exception, such as an unknown folder guid, returns false.
        /// </summary>
        public bool DMSProcessOnFolders(string[] strFolderGuids)
        {
            try
            {
                UACommonDlg.DlgVorgangsBase dlg = null;
                List<string> docguids = new List<string>();
                List<string> folderguids = new List<string>();

                foreach (string fguid in strFolderGuids)
                {
                    CFolder folder = StackManager.GetFolderFromID(fguid);

                    if (folder.ItemCollection.Count > 0)
                    {
                        folderguids.Add(fguid);
                        for (int i = 0; i < folder.ItemCollection.Count; i++)
                        {
                            // Each item is cast with as. An item that is not a CCapUDDocument
                            // gives null, and reading its Guid then throws, so the method returns
                            // false.
                            CCapUDDocument doc = (folder.ItemCollection[i] as CCapUDDocument);
                            docguids.Add(doc.Guid);
                        }

                    }
                }

                string[] guids = docguids.ToArray();



                // The source folders are deleted through DeleteFolderAfterSendByIDs only after the
                // documents have been moved into the new folder.
                return DMSProcessOnDocuments(guids, this.DeleteFolderAfterSendByIDs, folderguids.ToArray());
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
