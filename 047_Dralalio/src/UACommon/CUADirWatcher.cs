/*
 * Keeps a set of watched directories for one module and reports file creations and deletions in
 * them that match that module's extension filter. The directory list can be loaded from and saved
 * to the SYS_UEDIRS table through a typed dataset and table adapter, or kept only in memory. Each
 * directory gets a FileSystemWatcher, stored with its filter string in a WatcherObject, and an
 * entry in a dictionary listing the matching files present when the directory was scanned.
 * Watchers must exist before a directory is scanned, because the scan reads the filter from the
 * watcher registered for that path. Watcher events are filtered under a static lock and re-raised
 * as FileCreated and FileDeleted, while Info and Error report progress and failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.Odbc;
using Dralalio.DB;
using UAManagement;
using Dralalio;
using UAManagement.Helpers;
namespace Dralalio.UACommon
{
    public class UADirWatcher : IDisposable
    {

        #region Properties

        public common_cs.UniarchModul Modul
        {
            get { return _modul; }
        }

        public string ModulFilter
        {
            get { return _sModulFilter; }
        }

        /// <summary>
        /// Extension list without dots, passed as the watcher filter when AddDir adds a directory
        /// for the documents module; it is neither "*" nor "*.*", so AllowAllFiles is false and
        /// each extension is matched.
        /// </summary>
        public static string ModulFilterUD
        {
            get { return @"tif;tiff;pdf;dwtif;dwtiff;xml;jpg;bmp;gif;jpeg;png"; }
        }
        /// <summary>
        /// Passed as the watcher filter for chronik directories in AddDir; "*" makes
        /// WatcherObject.AllowAllFiles true, so every file passes.
        /// </summary>
        public static string ModulFilterUC
        {
            get { return @"*"; }
        }

        public bool UsingDB
        {
            get { return _bUseDb; }
        }


        #endregion Properties
        #region Member

        common_cs.UniarchModul _modul = common_cs.UniarchModul.DRALALIO_DOKUMENTE;

        /// <summary>
        /// Holds the SYS_UEDIRS rows; without a database it starts empty so AddDir can still create
        /// rows from it.
        /// </summary>
        DsSYS_UEDIRS _ds = null;
        /// <summary>
        /// Only assigned in InitializeFromDB, so it stays null when the instance is built with
        /// bUseDB false.
        /// </summary>
        DsSYS_UEDIRSTableAdapters.SYS_UEDIRSTableAdapter _ta = null;

        Dralalio.Context.CSystemContext _sysContext = null;
        Dralalio.Context.CUserContext _userContext = null;
        Dralalio.Context.CMandantContextData _mandContext = null;

        bool _bUseDb = false;

        /// <summary>
        /// Extensions with a leading dot (or the single entry "*"), compared case-insensitively
        /// with Path.GetExtension results; used whenever a directory's watcher has no filter of its
        /// own.
        /// </summary>
        List<String> _lstFilter = new List<string>();
        /// <summary>
        /// Semicolon-separated wildcard patterns such as "*.tif"; CreateAllWatcherFromDB strips
        /// "*." from it to get the dotless form stored on watchers.
        /// </summary>
        String _sFilter = string.Empty;

        String _sModulFilter = string.Empty;


        /// <summary>
        /// Passed to each FileSystemWatcher.InternalBufferSize; the constructor only replaces it
        /// with values larger than 8192.
        /// </summary>
        int _nInternalBufferSize = 8192;

        /// <summary>
        /// Key is the directory path exactly as passed in; value is the list of full file paths
        /// that matched the filter at scan time. The Created and Deleted handlers do not change it;
        /// RescanWatcherDir rebuilds one entry.
        /// </summary>
        Dictionary<string, List<string>> _dicWatchFiles = new Dictionary<string, List<string>>();

        List<DsSYS_UEDIRS.SYS_UEDIRSRow> _Dirs = new List<DsSYS_UEDIRS.SYS_UEDIRSRow>();
        /// <summary>
        /// Static, so the event handlers of every UADirWatcher instance in the process run one at a
        /// time.
        /// </summary>
        static object _lockObject = new object();

        /// <summary>
        /// One entry per FileSystemWatcher created; events and scans find their entry by comparing
        /// Watcher.Path with a directory path.
        /// </summary>
        List<WatcherObject> lstWatcherObj = new List<WatcherObject>();

        #endregion Member

        #region Konstruktoren


        /// <summary>
        /// With bUseDB true, the constructor also loads the directories from the database, starts
        /// their watchers and scans them, and any failure in that propagates to the caller.
        /// </summary>
        public UADirWatcher(common_cs.UniarchModul modul, Dralalio.Context.CSystemContext sysContext, Dralalio.Context.CUserContext userContext,
                            Dralalio.Context.CMandantContextData mandContext, bool bUseDB, int nInternalBufferSize = 8192)
        {
            _modul = modul;

            _sysContext = sysContext;
            _userContext = userContext;
            _mandContext = mandContext;
            _bUseDb = bUseDB;

            // Example: 4096 leaves the size at 8192, while 65536 is used as given.
            if (nInternalBufferSize > 8192) _nInternalBufferSize = nInternalBufferSize;

            switch (modul)
            {
                // Each module fills three parallel forms of the same filter: the dotted list for
                // extension matching, the wildcard pattern string, and the plain list exposed as
                // ModulFilter.
                case common_cs.UniarchModul.DRALALIO_DOKUMENTE:

                    _lstFilter.Add(".tif");
                    _lstFilter.Add(".dwtiff");
                    _lstFilter.Add(".dwtif");
                    _lstFilter.Add(".tiff");
                    _lstFilter.Add(".pdf");
                    _lstFilter.Add(".xml");

                    _sFilter = "*.tif;*.tiff;*.pdf;*.dwtif;*.dwtiff;*.xml";

                    _sModulFilter = "tif;tiff;pdf;dwtif;dwtiff;xml";

                    break;
                // A single "*" entry makes the event handlers' _lstFilter[0] == "*" test accept
                // every file, and the one pattern "*.*" lets the scan use Directory.GetFiles
                // directly.
                case common_cs.UniarchModul.DRALALIO_CHRONIK:
                    _lstFilter.Add(@"*");
                    _sFilter = "*.*";
                    _sModulFilter = @"*";

                    break;
                case common_cs.UniarchModul.DRALALIO_NEXTSTEP:

                       _lstFilter.Add(".tif");
                       _lstFilter.Add(".dwtiff");
                       _lstFilter.Add(".dwtif");
                       _lstFilter.Add(".tiff");
                       _lstFilter.Add(".pdf");
                       _lstFilter.Add(".jpg");
                       _lstFilter.Add(".bmp");
                       _lstFilter.Add(".doc");
                       _lstFilter.Add(".xls");
                       _lstFilter.Add(".docx");
                       _lstFilter.Add(".xlsx");
                       _lstFilter.Add(".gif");
                       _lstFilter.Add(".jpeg");
                       _lstFilter.Add(".png");
                       _lstFilter.Add(".xpm");
                       _lstFilter.Add(".xbm");
                        _lstFilter.Add(".xml");

                    _sFilter = "*.tif;*.tiff;*.pdf;*.dwtif;*.dwtiff;*.jpg;*.bmp;*.doc;*.xls;*.docx;*.xlsx;*.gif;*.jpeg;*.png;*.xpm;*.xbm;*.xml";
                    _sModulFilter = "tif;tiff;pdf;dwtif;dwtiff;jpg;bmp;doc;xls;docx;xlsx;gif;jpeg;png;xpm;xbm;*.xml";

                    break;
                // Other modules leave all three filters empty.
                default:
                    break;
            }

            if (_bUseDb)
            {
                try
                {
                    InitializeFromDB();
                }
                catch (Exception )
                {

                    // Rethrows unchanged, so a failed database load aborts construction.
                    throw;
                }

            }
            else _ds = new DsSYS_UEDIRS();
        }

        /// <summary>
        /// Loads the whole SYS_UEDIRS table, then picks the current user's, client's and module's
        /// rows in memory with a DataTable.Select expression.
        /// </summary>
        private void InitializeFromDB()
        {
            _ds = new DsSYS_UEDIRS();
            _ta = new DsSYS_UEDIRSTableAdapters.SYS_UEDIRSTableAdapter();
            _ta.Connection = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUD);
            _ta.Fill(_ds.SYS_UEDIRS);

            // Single quotes in the user abbreviation are doubled so the expression literal stays
            // valid; for example AB'C becomes 'AB''C'.
            string sFilter = string.Format("KUERZEL = '{0}' AND MANDNR = {1} AND KANZLEI = {2} AND FIBU={3} AND BETRIEBNR = {4} AND MODUL = {5}",
                                            _userContext.Data.StrKuerzel?.Replace("'", "''"), _mandContext.MandantNr, _mandContext.Kanzlei,
                                            (int)_sysContext.Data.Fibu, _mandContext.GlbBetriebNr, (int)_modul);


            _Dirs.AddRange(_ds.SYS_UEDIRS.Select(sFilter) as DsSYS_UEDIRS.SYS_UEDIRSRow[]);


            // Watchers are created before the scan below, because InitializeWatchFilesFromDir
            // reads each directory's filter from its watcher.
            CreateAllWatcherFromDB();


            foreach (var item in _Dirs)
            {
                InitializeWatchFilesFromDir(item.PATH);
            }
        }


        /// <summary>
        /// Empties the existing list first; the scan then appends into that same list because the
        /// key is still present, so files are not listed twice.
        /// </summary>
        public void RescanWatcherDir(string sUeDir)
        {
            if (DicWatchFiles.ContainsKey(sUeDir))
                DicWatchFiles[sUeDir].Clear();
            InitializeWatchFilesFromDir(sUeDir);
        }


        /// <summary>
        /// Builds or refreshes the file list for one directory. If the key exists, files are
        /// appended to its list; otherwise a new list is built and added. Watcher filters hold
        /// extensions without dots, so a dot is prepended before comparing. For example, with
        /// filter "tif;pdf", file "A.PDF" gives ".PDF", which equals "." + "PDF" once both are
        /// uppercased. The dotted _lstFilter entries are compared directly.
        /// </summary>
        private void InitializeWatchFilesFromDir(string sUeDir)
        {



            if (Directory.Exists(sUeDir))
            {

                if (_dicWatchFiles.ContainsKey(sUeDir))
                {
                    string[] FilterArr = _sFilter.Split(';');

                    OnInfo(this, new InfoEventArgs(string.Format("\nDateien werden ermittelt Pfad : {0} ", sUeDir)));
                    String[] sFiles = Directory.GetFiles(sUeDir);


                    OnInfo(this, new InfoEventArgs(string.Format("Dateien Pfad : {0} - Anzahl : {1} ", sUeDir, sFiles.Length)));
                    OnInfo(this, new InfoEventArgs(string.Format("GetWatcherObjFromPath({0})", sUeDir)));
                    WatcherObject WatchObj = GetWatcherObjFromPath(sUeDir);
                    OnInfo(this, new InfoEventArgs(string.Format("WatcherObjFromPath : {0}", WatchObj?.WatcherFilter)));

                    foreach (string sfile in sFiles)
                    {
                        string sExtension = Path.GetExtension(sfile);
                        string sExtensionkey = null;

                        OnInfo(this, new InfoEventArgs(string.Format("Check WatchObj Filter {0} - Dateien : {1}", sUeDir, sFiles.Length)));

                        if (WatchObj != null && (!string.IsNullOrEmpty(WatchObj.WatcherFilter)))
                        {
                            OnInfo(this, new InfoEventArgs(string.Format("WatcherObj.WatcherFilter : {0} Dir : {1} ", WatchObj.WatcherFilter, sUeDir)));
                            // A filter of "*" or "*.*" takes every file, with no extension check.
                            if (WatchObj.AllowAllFiles)
                            {
                                _dicWatchFiles[sUeDir].Add(sfile);
                                continue;
                            }
                            string[] filterArr = WatchObj.WatcherFilter.Split(';');
                            sExtensionkey = filterArr.Where(c => "." + c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();
                        }

                        else
                        {
                            sExtensionkey = _lstFilter.Where(c => c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();
                        }

                        if (sExtensionkey != null)
                        {
                            OnInfo(this, new InfoEventArgs(string.Format("Add Item : {0} Dir : {1} ", sfile, sUeDir)));
                            _dicWatchFiles[sUeDir].Add(sfile);
                        }

                    }
                }

                else
                {
                    List<string> sFilesToWatch = new List<string>();

                    OnInfo(this, new InfoEventArgs(string.Format("GetWatcherObjFromPath({0})", sUeDir)));
                    WatcherObject WatchObj = GetWatcherObjFromPath(sUeDir);
                    OnInfo(this, new InfoEventArgs(string.Format("WatcherObjFromPath : {0}", WatchObj?.WatcherFilter)));


                    // A watcher with an empty filter, as AddDir creates for modules other than
                    // documents and chronik, falls back to the module patterns in _sFilter.
                    if (WatchObj != null && string.IsNullOrEmpty(WatchObj.WatcherFilter))
                    {
                        string[] FilterArr = _sFilter.Split(';');
                        // One pattern, such as "*.*" for chronik, can go straight to
                        // Directory.GetFiles as its search pattern.
                        if (FilterArr.Length == 1)
                        {
                            sFilesToWatch.AddRange(Directory.GetFiles(sUeDir, FilterArr[0]));
                            _dicWatchFiles.Add(sUeDir, sFilesToWatch);
                        }
                        else
                        {
                            String[] sFiles = Directory.GetFiles(sUeDir);

                            string sExtensionkey = "";

                            foreach (string sfile in sFiles)
                            {
                                string sExtension = Path.GetExtension(sfile);
                                sExtensionkey = _lstFilter.Where(c => c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();
                                if (sExtensionkey != null)
                                    sFilesToWatch.Add(sfile);
                            }

                            _dicWatchFiles.Add(sUeDir, sFilesToWatch);
                        }
                    }
                    else
                    {
                        OnInfo(this, new InfoEventArgs(string.Format("Dateien werden ermittelt Pfad : {0} ", sUeDir)));
                        String[] sFiles = Directory.GetFiles(sUeDir);


                        OnInfo(this, new InfoEventArgs(string.Format("Dateien Pfad : {0} - Anzahl : {1} ", sUeDir, sFiles.Length)));

                        foreach (string sfile in sFiles)
                        {
                            string sExtension = Path.GetExtension(sfile);
                            string sExtensionkey = "";

                            if (WatchObj != null && (!string.IsNullOrEmpty(WatchObj.WatcherFilter)))
                            {
                                OnInfo(this, new InfoEventArgs(string.Format("WatcherObj.WatcherFilter : {0} Dir : {1} ", WatchObj.WatcherFilter, sUeDir)));
                                if (WatchObj.AllowAllFiles)
                                {
                                    sFilesToWatch.Add(sfile);
                                    continue;
                                }
                                string[] filterArr = WatchObj.WatcherFilter.Split(';');
                                sExtensionkey = filterArr.Where(c => "."+c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();
                            }
                            else
                            {
                                sExtensionkey = _lstFilter.Where(c => c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();

                            }
                            if (sExtensionkey != null || (WatchObj != null && WatchObj.AllowAllFiles))
                                sFilesToWatch.Add(sfile);
                        }

                        _dicWatchFiles.Add(sUeDir, sFilesToWatch);

                    }

                }

                // The entry exists at this point, because each branch above either found it or
                // added it.
                OnInfo(this, new InfoEventArgs(string.Format("(DirWatcher) Ermittelte Dateien Pfad : {0} - Anzahl : {1}", sUeDir, _dicWatchFiles[sUeDir].Count)));
            }
            else
            {
                // A missing directory only raises Error; no dictionary entry is created, so
                // DicWatchFiles has no key for it.
                OnError(this, new ErrorEventArgs(new Exception(string.Format("Verzeichnis existiert nicht : {0}", sUeDir))));
            }
        }

        /// <summary>
        /// Returns the live dictionary, so callers see and can change the same lists the class
        /// uses.
        /// </summary>
        public Dictionary<string, List<string>> DicWatchFiles
        {
            get { return _dicWatchFiles; }
        }

        public List<DsSYS_UEDIRS.SYS_UEDIRSRow> Dirs
        {
            get { return _Dirs; }
        }


        #endregion Konstruktoren

        #region Methoden

        /// <summary>
        /// PATH is compared with a case-sensitive Equals, so "C:\X" and "c:\x" count as different
        /// directories. If the database write fails, DB_ERROR is returned before the row is kept in
        /// _Dirs or a watcher is created. Without a database the row is never added to the table;
        /// it lives only in _Dirs.
        /// </summary>
        public Status AddDir(string sWatchPath, string sBeschreibung, Dralalio.Context.FIBU fibu, Int32 nMandNr, Int32 nKanzlei, Int32 nBetriebNr, string sKuerzel, bool bAutoimport = false, bool bIncludeSubDirs = false)
        {
            foreach (DsSYS_UEDIRS.SYS_UEDIRSRow dir in _Dirs)
            {
                if (dir.PATH.Equals(sWatchPath)) return Status.ALREADY_EXISTS;
            }

            var row = _ds.SYS_UEDIRS.NewSYS_UEDIRSRow();
            row.BESCHREIBUNG = sBeschreibung;
            row.BETRIEBNR = nBetriebNr;
            row.FIBU = (int)fibu;
            row.KANZLEI = nKanzlei;
            row.KUERZEL = sKuerzel;
            row.MANDNR = nMandNr;
            row.MODUL = (int)_modul;
            row.PATH = sWatchPath;
            row.AUTOIMPORT = bAutoimport ? 1 : 0;





            if (_bUseDb)
            {
                try
                {
                    _ds.SYS_UEDIRS.AddSYS_UEDIRSRow(row);
                    // The table adapter's Update writes all pending changes of the table,
                    // including the new row.
                    _ta.Update(_ds.SYS_UEDIRS);
                }
                catch (Exception ex)
                {
                    OnError(this, new ErrorEventArgs(new Exception(string.Format("Datenbank Fehler : {0}", ex.Message))));
                    return Status.DB_ERROR;
                }

            }
            _Dirs.Add(row);

            Status status = Status.OK;


            // The filter depends on the module: "*" for chronik, the extension list for documents,
            // and "" for others, which makes scans and events fall back to the module's built-in
            // filters.
            if (_modul == common_cs.UniarchModul.DRALALIO_CHRONIK)
            {
                status = CreateWatcher(sWatchPath, ModulFilterUC, bIncludeSubDirs);
            }
            else if (_modul == common_cs.UniarchModul.DRALALIO_DOKUMENTE)
            {
                status = CreateWatcher(sWatchPath, ModulFilterUD, bIncludeSubDirs);
            }
            else
            {
                status = CreateWatcher(sWatchPath, "", bIncludeSubDirs);
            }


            // The scan runs after CreateWatcher so it can find the new watcher's filter. The row
            // stays in _Dirs (and in the database) even when CreateWatcher returns
            // DIRECTORY_NOT_EXISTS.
            InitializeWatchFilesFromDir(sWatchPath);

            return status;
        }


        /// <summary>
        /// Writes the changed row through _ta, so it needs an instance built with a database. It
        /// returns true whenever Update returns; exceptions from Update reach the caller.
        /// </summary>
        public bool SetAutoImportFlag(DsSYS_UEDIRS.SYS_UEDIRSRow row, bool bAutoimport)
        {

            if (bAutoimport)
                row.AUTOIMPORT = 1;
            else
                row.AUTOIMPORT = 0;


            _ta.Update(row);
            return true;
        }

        /// <summary>
        /// Same as the first overload, but the caller supplies the watcher filter: a semicolon list
        /// of extensions without dots, or "*" / "*.*" for all files. AUTOIMPORT is always stored as
        /// 0.
        /// </summary>
        public Status AddDir(string sWatchPath, string sBeschreibung, Dralalio.Context.FIBU fibu, Int32 nMandNr, Int32 nKanzlei, Int32 nBetriebNr, string sKuerzel, string sFilter, bool bIncludeSubDirs = false)
        {
            foreach (DsSYS_UEDIRS.SYS_UEDIRSRow dir in _Dirs)
            {
                if (dir.PATH.Equals(sWatchPath)) return Status.ALREADY_EXISTS;
            }




            var row = _ds.SYS_UEDIRS.NewSYS_UEDIRSRow();
            row.BESCHREIBUNG = sBeschreibung;
            row.BETRIEBNR = nBetriebNr;
            row.FIBU = (int)fibu;
            row.KANZLEI = nKanzlei;
            row.KUERZEL = sKuerzel;
            row.MANDNR = nMandNr;
            row.MODUL = (int)_modul;
            row.PATH = sWatchPath;
            row.AUTOIMPORT = 0;


            if (_bUseDb)
            {
                try
                {
                    _ds.SYS_UEDIRS.AddSYS_UEDIRSRow(row);
                    _ta.Update(_ds.SYS_UEDIRS);
                }
                catch (Exception ex)
                {

                    OnError(this, new System.IO.ErrorEventArgs(new Exception(string.Format("Datenbank Fehler : {0}", ex.Message))));
                    return Status.DB_ERROR;
                }

            }
            _Dirs.Add(row);

            Status status = CreateWatcher(sWatchPath, sFilter, bIncludeSubDirs);
            InitializeWatchFilesFromDir(sWatchPath);

            return status;
        }


        /// <summary>
        /// Fills the remaining fields from the system, client and user contexts and never watches
        /// subdirectories.
        /// </summary>
        public Status AddDir(string sWatchPath, string sBeschreibung, bool bAutoimport)
        {


            return AddDir(sWatchPath, sBeschreibung, _sysContext.Data.Fibu, _mandContext.MandantNr, _mandContext.Kanzlei,
                          _mandContext.GlbBetriebNr, _userContext.Data.StrKuerzel, bAutoimport, false);



        }
        /// <summary>
        /// Paths that are empty or no longer exist are skipped without raising Error, so they have
        /// no watcher and later scans report them as missing.
        /// </summary>
        private void CreateAllWatcherFromDB()
        {



            foreach (DsSYS_UEDIRS.SYS_UEDIRSRow dir in _Dirs)
            {

                if (!string.IsNullOrEmpty(dir.PATH))
                {

                    if (Directory.Exists(dir.PATH))
                    {

                        FileSystemWatcher fsw = new FileSystemWatcher(dir.PATH);
                        fsw.EnableRaisingEvents = true;
                        // Database-loaded directories are always watched without subdirectories,
                        // whatever the caller chose when they were added.
                        fsw.IncludeSubdirectories = false;
                        fsw.NotifyFilter = NotifyFilters.FileName;
                        fsw.InternalBufferSize = _nInternalBufferSize;

                        fsw.Created += new FileSystemEventHandler(fsw_Created);
                        fsw.Deleted += new FileSystemEventHandler(Fsw_Deleted);
                        fsw.Error += new ErrorEventHandler(fsw_Error);

                        // For documents and next-step, removing "*." turns "*.tif;*.pdf" into
                        // "tif;pdf". Chronik keeps "*.*", which AllowAllFiles treats as all files.
                        if (_modul == common_cs.UniarchModul.DRALALIO_DOKUMENTE || _modul == common_cs.UniarchModul.DRALALIO_NEXTSTEP)
                        {
                            lstWatcherObj.Add(new WatcherObject() { Watcher = fsw, WatcherFilter = _sFilter.Replace("*.", "") });
                        }
                        else
                        {
                            lstWatcherObj.Add(new WatcherObject() { Watcher = fsw, WatcherFilter = _sFilter });
                        }
                    }

                }
            }
        }

        /// <summary>
        /// When there are no FileDeleted subscribers, it returns at once. The file is already gone,
        /// so the extension is cut from the path after its last dot rather than checked on disk.
        /// Only a watcher whose Path equals the file's directory is used. Any exception is
        /// swallowed, so deletions never raise Error.
        /// </summary>
        private void Fsw_Deleted(object sender, System.IO.FileSystemEventArgs e)
        {
            try
            {
                if (FileDeleted == null) return;
                lock (_lockObject)
                {
                    int index = e.FullPath.LastIndexOf('.');
                    string sExtension = e.FullPath.Substring(index, (e.FullPath.Length - index));
                    string sDirectoryName = Path.GetDirectoryName(e.FullPath);



                    WatcherObject WatchObj = lstWatcherObj.Where(c => c.Watcher.Path == sDirectoryName).FirstOrDefault();
                    if (WatchObj != null && (WatchObj.WatcherFilter != string.Empty))
                    {
                        string[] filterArr = WatchObj.WatcherFilter.Split(';');
                        // Example: "C:\in\a.PDF" gives ".PDF"; removing the dot gives "PDF", which
                        // matches a filter entry "pdf" once both are uppercased.
                        string sExtensionkey = filterArr.Where(c => c.ToUpper() == sExtension.Replace(".", "").ToUpper()).FirstOrDefault();

                        if (sExtensionkey != null || WatchObj.AllowAllFiles)
                        {
                            if(FileDeleted != null)
                            {
                                FileDeleted(this, e);
                            }
                        }
                    }
                    else
                    {
                        string sExtensionkey = _lstFilter.Where(c => c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();

                        // "*" as the first built-in entry accepts every extension.
                        if (_lstFilter[0] == "*" || sExtensionkey != null || _lstFilter.Contains(sExtension))
                        {
                            if (FileDeleted != null)
                            {
                                FileDeleted(this, e);
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Raised both for FileSystemWatcher errors and for errors this class reports itself,
        /// always with this instance as sender.
        /// </summary>
        public event EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// Forwards a watcher's own error, such as an internal buffer overflow, with this instance
        /// as sender instead of the watcher.
        /// </summary>
        void fsw_Error(object sender, ErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        /// <summary>
        /// Exact string match on Watcher.Path; if several watchers share the path, the first one is
        /// returned, and null if there is none.
        /// </summary>
        WatcherObject GetWatcherObjFromPath(string sPath)
        {
            WatcherObject WO = null;
            WO = lstWatcherObj.Where(c => c.Watcher.Path == sPath).FirstOrDefault();
            return WO;
        }


        /// <summary>
        /// An empty or null path returns OK without creating anything. A missing directory returns
        /// DIRECTORY_NOT_EXISTS and raises Error. It does not check for an existing watcher on the
        /// same path.
        /// </summary>
        public Status CreateWatcher(string sPath, string sFilter = "", bool bIncludeSubDirs = false)
        {
            Status status = Status.OK;

            if (!string.IsNullOrEmpty(sPath))
            {
                if (Directory.Exists(sPath))
                {
                    FileSystemWatcher fsw = new FileSystemWatcher(sPath);
                    fsw.EnableRaisingEvents = true;
                    fsw.IncludeSubdirectories = bIncludeSubDirs;
                    fsw.Created += new FileSystemEventHandler(fsw_Created);
                    fsw.Deleted += new FileSystemEventHandler(Fsw_Deleted);
                    fsw.Error += new ErrorEventHandler(fsw_Error);
                    // Only file-name changes are reported, which is enough for the Created and
                    // Deleted events handled here.
                    fsw.NotifyFilter = NotifyFilters.FileName;
                    fsw.InternalBufferSize = _nInternalBufferSize;
                    lstWatcherObj.Add(new WatcherObject() { Watcher = fsw, WatcherFilter = sFilter });


                }
                else
                {
                    status = UADirWatcher.Status.DIRECTORY_NOT_EXISTS;
                    OnError(this, new ErrorEventArgs(new Exception(string.Format("Kein Zugriff : {0}", sPath))));
                }
            }
            return status;
        }

        /// <summary>
        /// Always raises Error with this instance as sender; the sender argument is not used.
        /// </summary>
        protected void OnError(object sender, ErrorEventArgs e)
        {
            if (Error != null)
                Error(this, e);
        }

        /// <summary>
        /// In database mode the row is deleted first, and DeleteWatcherFromDb rebuilds _Dirs. Each
        /// matching watcher then has its Created and Deleted handlers removed, and its entry is
        /// dropped together with the file list.
        /// </summary>
        public void DeleteWatcher(string sDir)
        {
            if (_bUseDb)
                DeleteWatcherFromDb(sDir);

            for (int i = 0; i < lstWatcherObj.Count; i++)
            {
                if (lstWatcherObj[i].Watcher.Path.Equals(sDir))
                {
                    lstWatcherObj[i].Watcher.Created -= new FileSystemEventHandler(fsw_Created);
                    lstWatcherObj[i].Watcher.Deleted -= new FileSystemEventHandler(Fsw_Deleted);
                    lstWatcherObj.RemoveAt(i);
                    DicWatchFiles.Remove(sDir);

                    // In database mode the rebuilt _Dirs no longer holds this path, so row can be
                    // null; List.Remove(null) then returns false and changes nothing.
                    DsSYS_UEDIRS.SYS_UEDIRSRow row = _Dirs.Where(c => c.PATH.Equals(sDir)).FirstOrDefault();
                    _Dirs.Remove(row);



                }
            }
        }

        /// <summary>
        /// Deletes every SYS_UEDIRS row of one client, accounting system and office, across all
        /// users, modules and BETRIEBNR values. ODBC parameters are positional, so the AddWithValue
        /// calls must follow the order of the '?' markers. Failures come back as a false BoolResult
        /// holding the exception text, not as an exception.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, Dralalio.Context.FIBU fibu,OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                var cmd = new OdbcCommand("DELETE FROM SYS_UEDIRS where MANDNR=? and KANZLEI=? and FIBU=?", con);
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", ((int)fibu));
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {

                return new BoolResult(false, "Fehler beim Löschen der Mandantenbezogenen Überwachungsverzeichnisse.\nDetails: " + ex.ToString());
            }
            return new BoolResult(true, null);

        }

        /// <summary>
        /// Deletes the first row of the current context with this exact PATH and writes the
        /// deletion through the adapter. If no row matches, it returns and leaves _Dirs as it was.
        /// Quotes in the user abbreviation and the path are doubled, as in InitializeFromDB.
        /// </summary>
        private void DeleteWatcherFromDb(string sDir)
        {
            string sFilter = string.Format("KUERZEL = '{0}' AND MANDNR = {1} AND KANZLEI = {2} AND FIBU={3} AND BETRIEBNR = {4} AND MODUL = {5} AND PATH = '{6}'",
                                           _userContext.Data.StrKuerzel?.Replace("'", "''"), _mandContext.MandantNr, _mandContext.Kanzlei,
                                           (int)_sysContext.Data.Fibu, _mandContext.GlbBetriebNr, (int)_modul, sDir?.Replace("'", "''"));

            DsSYS_UEDIRS.SYS_UEDIRSRow[] rows = _ds.SYS_UEDIRS.Select(sFilter) as DsSYS_UEDIRS.SYS_UEDIRSRow[];

            if (rows.Length == 0) return;


            rows[0].Delete();

            _ta.Update(_ds.SYS_UEDIRS);

            // After Update, _Dirs is refilled from the in-memory table with the context filter;
            // the deleted row is no longer a current row, so Select does not return it.
            _Dirs.Clear();

            sFilter = string.Format("KUERZEL = '{0}' AND MANDNR = {1} AND KANZLEI = {2} AND FIBU={3} AND BETRIEBNR = {4} AND MODUL = {5}",
                                            _userContext.Data.StrKuerzel?.Replace("'", "''"), _mandContext.MandantNr, _mandContext.Kanzlei,
                                            (int)_sysContext.Data.Fibu, _mandContext.GlbBetriebNr, (int)_modul);


            _Dirs.AddRange(_ds.SYS_UEDIRS.Select(sFilter) as DsSYS_UEDIRS.SYS_UEDIRSRow[]);



        }


        #endregion Methoden

        #region Progress Event


        #region Member

        public event EventHandler<FileSystemEventArgs> FileCreated;
        public event EventHandler<FileSystemEventArgs> FileDeleted;
        public event EventHandler<InfoEventArgs> Info;
        #endregion Member

        #region Protected Event Methoden

        /// <summary>
        /// Unlike OnError, the given sender is passed through to subscribers.
        /// </summary>
        protected void OnInfo(object sender, InfoEventArgs e)
        {
            if (Info != null)
                Info(sender, e);
        }

        #endregion Protected Event Methoden

        #region Private Event Methoden


        /// <summary>
        /// Checks File.Exists first, which is false for directories and for files already removed
        /// again. To find the watcher it tries three ways in order: a watcher on the file's own
        /// directory; for a subdirectory watcher, a watcher on that directory's parent; and
        /// otherwise the first watcher whose path is a prefix of the directory. Example: a watcher
        /// on C:\in with subdirectories and the file C:\in\a\b\x.pdf. The directory C:\in\a\b and
        /// its parent C:\in\a both differ from C:\in, so the prefix check selects the watcher.
        /// </summary>
        void fsw_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                lock (_lockObject)
                {
                    if (File.Exists(e.FullPath))
                    {
                        string sExtension = System.IO.Path.GetExtension(e.FullPath);
                        string sDirectoryName = System.IO.Path.GetDirectoryName(e.FullPath);

                        WatcherObject WatchObj = null;

                        foreach (WatcherObject obj in lstWatcherObj)
                        {
                            if (obj.Watcher.Path == sDirectoryName)
                            {
                                WatchObj = obj;
                                break;
                            }

                            if (obj.Watcher.IncludeSubdirectories)
                            {
                                DirectoryInfo results = new DirectoryInfo(Path.GetDirectoryName(e.FullPath));

                                if (results.Parent != null)
                                {
                                    if (obj.Watcher.Path == results.Parent.FullName)
                                    {
                                        WatchObj = obj;
                                        break;
                                    }
                                }
                            }
                        }

                        if ((WatchObj == null))
                        {
                            WatchObj = lstWatcherObj.Where(c => sDirectoryName.StartsWith(c.Watcher.Path)).FirstOrDefault();
                        }

                        if (WatchObj != null && !string.IsNullOrEmpty(WatchObj.WatcherFilter))
                        {


                            // A watcher with "*" or "*.*" passes every new file without an
                            // extension check.
                            if (WatchObj.AllowAllFiles)
                            {
                                FileCreated(this, e);
                                return;
                            }

                            string[] filterArr = WatchObj.WatcherFilter.Split(';');
                            // Watcher filters are dotless, so the dot is removed from the file
                            // extension before the case-insensitive comparison.
                            string sExtensionkey = filterArr.Where(c => c.ToUpper() == sExtension.Replace(".","").ToUpper()).FirstOrDefault();
                            if (sExtensionkey != null || WatchObj.AllowAllFiles)
                                FileCreated(this, e);
                        }
                        else
                        {
                            // No matching watcher or an empty filter: the module's dotted list
                            // decides, and "*" as its first entry accepts all files.
                            string sExtensionkey = _lstFilter.Where(c => c.ToUpper() == sExtension.ToUpper()).FirstOrDefault();
                            if (_lstFilter[0] == "*" || sExtensionkey != null || _lstFilter.Contains(sExtension))
                            {
                                if (FileCreated != null)
                                {
                                    FileCreated(this, e);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Error != null)
                    Error(this, new ErrorEventArgs(ex));
            }
        }
        #endregion Private Event Methoden


        /// <summary>
        /// Removes this instance's Created and Deleted handlers from every watcher, then empties
        /// the watcher list, the file dictionary and the directory rows.
        /// </summary>
        public void Dispose()
        {
            foreach (WatcherObject WO in lstWatcherObj)
            {
                WO.Watcher.Created -= new FileSystemEventHandler(fsw_Created);
                WO.Watcher.Deleted -= new FileSystemEventHandler(Fsw_Deleted);
            }

            lstWatcherObj.Clear();
            _dicWatchFiles.Clear();
            _Dirs.Clear();

        }

        #endregion Progress Event

        /// <summary>
        /// Pairs a FileSystemWatcher with the filter string used to match files in its directory.
        /// </summary>
        internal class WatcherObject
        {
            #region Properties

            public System.IO.FileSystemWatcher Watcher { get; set; }
            public string WatcherFilter { get; set; }
            /// <summary>
            /// True only for exactly "*" or "*.*"; a pattern like "*.pdf" or an empty filter gives
            /// false.
            /// </summary>
            public bool AllowAllFiles
            {
                get
                {
                    if(WatcherFilter == "*.*" || WatcherFilter == "*")
                    {
                        return true;
                    }
                    return false;
                }
            }

            #endregion Properties
        }

        /// <summary>
        /// The values are distinct powers of two, but the methods here return one value at a time.
        /// </summary>
        public enum Status : int
        {
            OK = 1,
            DIRECTORY_NOT_EXISTS = 2,
            ALREADY_EXISTS = 4,
            DB_ERROR = 8,
        }
    }

    /// <summary>
    /// Carries one read-only text message for the Info event, set only through the constructor.
    /// </summary>
    public class InfoEventArgs : EventArgs
    {
        #region Member

        string _sInfo = string.Empty;

        #endregion Member

        #region Public Properties

        public string Info
        {
            get { return _sInfo; }
        }

        #endregion Public Properties

        #region Konstruktoren

        public InfoEventArgs(string sInfo)
        {
            _sInfo = sInfo;
        }

        #endregion Konstruktoren
    }
}
