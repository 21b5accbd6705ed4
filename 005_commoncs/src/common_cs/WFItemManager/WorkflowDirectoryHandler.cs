/*
 * Finds, adds and removes workflow assemblies kept in per-module subfolders under one root
 * directory. WFItem describes one workflow as a base path with no extension, plus an optional
 * revision number. From these it builds the .dll, .xoml and .cs names as "Base(rev).ext" or
 * "Base.ext". CWFItemManager.GetWorkflows scans a module folder and merges every revision of a
 * base name into one WFItem. It then loads each assembly by reflection and keeps those whose
 * declared module matches. AddWorkflow and DeleteWorkflow search and change that list, matching
 * entries through the shared field _wfItemToFind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using Dralalio.Context;

namespace common_cs.WFItemManager
{
    /// <summary>
    /// Identifies a workflow by _sWF (directory plus file name, with no extension and no revision)
    /// and by _nRevisionCount, where -1 means no revision. HasRevision decides whether the revision
    /// appears in the file names built from them, and the DataMember properties carry the flags and
    /// module when the item is serialized.
    /// </summary>
    [Serializable]
    [DataContract]
    public class WFItem
    {
        #region Service
        /// <summary>
        /// The constructors set this from whether the revision is -1, but the Revision setter
        /// leaves it unchanged, so raising Revision alone does not add "(n)" to the names.
        /// </summary>
        private bool _bHasRevision = false;
        private bool _bTORDALIOSupported = false;
        /// <summary>
        /// Set only through SetTORDALIOVersion, from the assembly version when the description
        /// marks the workflow as supported; it stays null otherwise.
        /// </summary>
        System.Version _asmVersion = null;

        [DataMemberAttribute]
        public bool HasRevision
        {
            get { return _bHasRevision; }
            set { _bHasRevision = value; }
        }

        [DataMemberAttribute]
        public WF_MODUL WfModul { 
            get {return _wfModul; }
            set {_wfModul = value;}
        }

        /// <summary>
        /// Returns the part of WFFullName that starts at the module folder; for example, base
        /// "D:\wf\Allgemein\Job" with revision 2 gives "\Allgemein\Job(2).dll". For any module
        /// other than the two named ones, sTypeDir stays empty, IndexOf returns 0 and the full name
        /// comes back.
        /// </summary>
        public string TypeWFPath
        {
            get
            {
                string sTypwFPath = string.Empty;
                string sTypeDir = string.Empty;

                switch (_wfModul)
                {
                    case WF_MODUL.Rechungswesen:
                        sTypeDir = @"\Rechnungswesen";
                        break;
                    case WF_MODUL.Allgemein:
                        sTypeDir = @"\Allgemein";
                        break;
                }

                int nIdx = WFFullName.IndexOf(sTypeDir);

                string sPath = WFFullName.Substring(nIdx);

                return sPath;
            }
        }

        [DataMemberAttribute]
        public int Revision
        {
            get { return _nRevisionCount; }
            set { _nRevisionCount = value; }
        }

        /// <summary>
        /// Holds the directory and file name with no extension or revision suffix; FindWFName and
        /// GetLastRevision compare items by this value.
        /// </summary>
        private string _sWF = string.Empty;
        private WF_MODUL _wfModul = WF_MODUL.None;
        /// <summary>
        /// -1 is the value meaning "no revision".
        /// </summary>
        private int _nRevisionCount = -1;

        [DataMemberAttribute]
        public string WFWithoutRevision
        {
            get { return _sWF; }
            set { _sWF = value; }
        }

        public string WFDisplayName
        {
            get 
            {
                // Since _sWF has no extension, this yields the bare file name without directory or
                // revision.
                return System.IO.Path.GetFileNameWithoutExtension(_sWF);
            }

        }

        public string WFWithoutDirectory
        {
            get
            {
                return System.IO.Path.GetFileName(WFFullName);
            }
        }

        /// <summary>
        /// For example, _sWF "D:\wf\Allgemein\Job" with revision 3 gives
        /// "D:\wf\Allgemein\Job(3).dll", and without a revision gives "D:\wf\Allgemein\Job.dll".
        /// XOMLFullName and CSFullName follow the same pattern.
        /// </summary>
        public string WFFullName
        {
            get {
                string sWFFullName = string.Empty;
                if (_bHasRevision)
                {
                    sWFFullName = string.Format("{0}({1}).dll", _sWF, Revision);
                }
                else
                {
                    sWFFullName = string.Format("{0}.dll", _sWF);
                }

                return sWFFullName;
            }
            
        }

        public string XOMLFullName
        {
            get
            {
                string sXOMLFullName = string.Empty;
                if (_bHasRevision)
                {
                    sXOMLFullName = string.Format("{0}({1}).xoml", _sWF, Revision);
                }
                else
                {
                    sXOMLFullName = string.Format("{0}.xoml", _sWF);
                }

                return sXOMLFullName;
            }

        }

        public string CSFullName
        {
            get
            {
                string sCSFullName = string.Empty;
                if (_bHasRevision)
                {
                    sCSFullName = string.Format("{0}({1}).cs", _sWF, Revision);
                }
                else
                {
                    sCSFullName = string.Format("{0}.cs", _sWF);
                }

                return sCSFullName;
            }

        }

        private bool _bTORDALIOGuiVisible = true;

        [DataMemberAttribute]
        public bool TORDALIOSupported
        {
            get { return _bTORDALIOSupported; }
            set { _bTORDALIOSupported = value; }
        } 

        public void SetTORDALIOSupported(bool bValue)
        {
            _bTORDALIOSupported = bValue; 
        }

        [DataMemberAttribute]
        public bool TORDALIOGuiVisible { 
            get { return _bTORDALIOGuiVisible; }
            set { _bTORDALIOGuiVisible = value; }
        }

        public void SetTORDALIOGuiVisible(bool bValue)
        {
            _bTORDALIOGuiVisible = bValue;
        }

        /// <summary>
        /// Read-only here; only SetTORDALIOVersion assigns it.
        /// </summary>
        public System.Version AssemblyVersion
        {
            get { return _asmVersion; }
        }

        public void SetTORDALIOVersion(System.Version asmVers)
        {
            _asmVersion = asmVers;
        }

        #endregion

        /// <summary>
        /// Takes the revision from the caller, not from the name: the extension is stripped, but
        /// any "(n)" already in sWF stays part of the base. A revision of -1 leaves HasRevision
        /// false.
        /// </summary>
        public WFItem(string sWF, WF_MODUL wfModul, int nRevision)
        {
            this._sWF = System.IO.Path.GetDirectoryName(sWF) + "\\" + System.IO.Path.GetFileNameWithoutExtension(sWF);
            this._nRevisionCount = nRevision;
            this._wfModul = wfModul;

            if (this._nRevisionCount.Equals(-1))
            {
                HasRevision = false;
                return;
            }

            HasRevision = true;
        }

        /// <summary>
        /// Parses both base and revision from a file path, so "D:\wf\Allgemein\Job(4).dll" gives
        /// base "D:\wf\Allgemein\Job" with revision 4, while "D:\wf\Allgemein\Job.dll" gives
        /// revision -1.
        /// </summary>
        public WFItem(string sWF, WF_MODUL wfModul)
        {
            this._nRevisionCount = GetRevision(sWF);
            string sDir = Path.GetDirectoryName(sWF);
            this._sWF = GetFilename(new FileInfo(sWF));
            this._sWF = sDir + "\\" + _sWF;
            
            this._wfModul = wfModul;

            if (this._nRevisionCount == -1)
            {
                HasRevision = false;
                return;
            }

            HasRevision = true;
        }

        /// <summary>
        /// The lazy group and the anchored suffix strip exactly one trailing "(digits).dll", so
        /// "Job(2).dll" gives "Job". A name without that suffix, or with another extension such as
        /// "Job(2).xoml", falls back to dropping only the extension and gives "Job(2)".
        /// </summary>
        public static string GetFilename(FileInfo fi)
        {
            string sFilename = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?<filename>.*?)\(\d{1,10}\)\.dll$");

            if (reg.IsMatch(fi.Name))
            {
                sFilename = reg.Match(fi.Name).Groups["filename"].Value;
            }
            else
            {
                sFilename = System.IO.Path.GetFileNameWithoutExtension(fi.Name);
            }

            return sFilename;
        }

        /// <summary>
        /// Same rule as the FileInfo overload, applied to a plain string. When a full path is
        /// passed, the matching branch keeps the directory in its result, while the fallback
        /// returns only the file name.
        /// </summary>
        public static string GetFilename(string sJobName)
        {
            string sFilename = string.Empty;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"(?<filename>.*?)\(\d{1,10}\)\.dll$");

            if (reg.IsMatch(sJobName))
            {
                sFilename = reg.Match(sJobName).Groups["filename"].Value;
            }
            else
            {
                sFilename = System.IO.Path.GetFileNameWithoutExtension(sJobName);
            }

            return sFilename;
        }

        /// <summary>
        /// Returns the digits inside the "(n)" just before ".dll", or -1 otherwise; "Job(12).dll"
        /// gives 12 and "Job(12).cs" gives -1. The Contains check only skips building the regex for
        /// names without a parenthesis. If the digits exceed the int range, TryParse fails and sets
        /// nRevision to 0.
        /// </summary>
        public static int GetRevision(string sFilename)
        {
            int nRevision = -1;
            if (sFilename.Contains("("))
            {
                System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\((?<count>\d{1,10})\)\.dll$");

                if (reg.IsMatch(sFilename))
                {
                    int.TryParse(reg.Match(sFilename).Groups["count"].Value, out nRevision);
                }
            }

            return nRevision;
        }

        public string Dir
        {
            get
            {
                return Path.GetDirectoryName(this._sWF);
            }
        }
    }

    /// <summary>
    /// Holds the workflow list for one root directory. _workflows stays null until GetWorkflows
    /// runs or AddWorkflow creates it, and each GetWorkflows call replaces it.
    /// </summary>
    [Serializable]
    public class CWFItemManager
    {
        public enum WfItemManagerStatus
        {
            INITIALDIR_NOTEXISTS, NO_WORKFLOWS_FOUND, OK, ALREADY_EXISTS, FILE_COPY_ERROR, NONE
        }
        /// <summary>
        /// Search target for FindWFName, since a Predicate takes only the list element. Callers set
        /// it just before FindIndex and reset it to null right after.
        /// </summary>
        WFItem _wfItemToFind = null;
        CSystemContext _sysContext;
        public CSystemContext SysContext
        {
            get { return _sysContext; }
            set { _sysContext = value; }
        }

        private string _sInitialDirectory = string.Empty;
        List<WFItem> _workflows;

        public List<WFItem> Workflows
        {
            get { return _workflows; }
            internal set { _workflows = value; }
        }

        public enum WfAddOption
        {
            ADD_REVISION, NONE
        }

        public CWFItemManager(string sInitialDirectory, CSystemContext sysContext)
        {
            this._sInitialDirectory = sInitialDirectory;
            _sysContext = sysContext;
        }

        /// <summary>
        /// Filters the current list by the flag that GetWorkflows sets from the assembly
        /// description, returning a new array on each call.
        /// </summary>
        public WFItem[] SupportedWorkflows
        {
            get 
            {
                return _workflows.Where(wf => wf.TORDALIOSupported).ToArray();
            }
        }

        /// <summary>
        /// Creates the folder when it is missing. Any exception is written to the console and
        /// reported as false instead of propagating.
        /// </summary>
        private bool SecureCreateDirectory(string sPath)
        {
            try
            {
                if (!Directory.Exists(sPath))
                {
                    Directory.CreateDirectory(sPath);
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler : " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Builds the list for one module in three steps: merge the *.dll files by base name, load
        /// each candidate assembly, and keep those whose Modul property equals wfmodul. With
        /// bIgnoreGuiListed true, workflows marked invisible are dropped; with false they are kept.
        /// Returns OK even when no assembly qualifies, leaving an empty list.
        /// </summary>
        public WfItemManagerStatus GetWorkflows(WF_MODUL wfmodul, bool bIgnoreGuiListed = true)
        {
            if (!Directory.Exists(_sInitialDirectory))
                return WfItemManagerStatus.INITIALDIR_NOTEXISTS;

            DirectoryInfo directoryInfo = null;
            // Rechungswesen and Allgemein each map to a fixed subfolder, which is created first if
            // missing; None throws.
            switch (wfmodul)
            {
                case WF_MODUL.Rechungswesen:
                    SecureCreateDirectory(Path.Combine(CHelpers.CleanPath(_sInitialDirectory), "Rechnungswesen"));
                    directoryInfo = new DirectoryInfo(CHelpers.CleanPath(_sInitialDirectory) + @"\Rechnungswesen");
                    break;
                case WF_MODUL.Allgemein:
                    SecureCreateDirectory(Path.Combine(CHelpers.CleanPath(_sInitialDirectory), "Allgemein"));
                    directoryInfo = new DirectoryInfo(CHelpers.CleanPath(_sInitialDirectory) + @"\Allgemein");
                    break;
                case WF_MODUL.None:
                    throw new Exception("WF_MODUL.None wird nicht unterstützt.");
                case WF_MODUL.SS500:
                default:
                    break;
            }

            

            List<FileInfo> files = new List<FileInfo>(directoryInfo.GetFiles("*.dll").ToArray());

            // A folder with no .dll files resets the list to empty instead of keeping the previous
            // result.
            if (files.Count == 0)
            {
                _workflows = new List<WFItem>();
                return WfItemManagerStatus.NO_WORKFLOWS_FOUND;
            }

            

            int nRevision = -1;

            // Keyed by base file name, so "Job.dll", "Job(1).dll" and "Job(2).dll" become one
            // entry.
            Dictionary<string, WFItem> filteredWItems = new Dictionary<string, WFItem>();

            //More than one enty ?
            foreach (FileInfo fi in files)
            {
                string sFilename = WFItem.GetFilename(fi);
                nRevision = WFItem.GetRevision(fi.Name);

                // Later files with the same base only raise Revision. Found in the order Job(1),
                // Job(3), Job(2), the entry ends at 3. HasRevision stays as the first file set it,
                // so if "Job.dll" comes first, the entry keeps HasRevision false and its
                // WFFullName stays "Job.dll".
                if (filteredWItems.ContainsKey(sFilename))
                {
                    WFItem currWFItem = filteredWItems[sFilename];
                    if (nRevision > currWFItem.Revision)
                    {
                        currWFItem.Revision = nRevision;
                    }
                }
                else
                {
                    // The path has no extension here, and the revision is the one just parsed from
                    // this file's name.
                    WFItem wfitem = new WFItem(directoryInfo.FullName + @"\" + sFilename, wfmodul, nRevision);
                    filteredWItems.Add(sFilename, wfitem);
                }
            }

            Dictionary<string, WFItem> WFOperationList = new Dictionary<string, WFItem>();
            foreach (KeyValuePair<string, WFItem> item in filteredWItems)
            {
                WFItem wfitem = item.Value;
                // A fresh loader is used for each candidate; an exception while loading skips the
                // workflow.
                UAAssemblyLoader asmLoad = new UAAssemblyLoader();
                Type T = null;
                try
                {
                    asmLoad.LoadFile(wfitem.WFFullName);
                    // Only assemblies with the type UA.Dralalio_WF1 are considered; when GetType
                    // returns null, the item is not added.
                    T = asmLoad.LoadedAssembly.GetType("UA.Dralalio_WF1");
                }
                catch (Exception ex)
                {
                    continue; //Workflow wird nicht hinzugefügt
                }
                

                //.NET Assembly geladen
                if (T != null)
                {
                    System.Reflection.PropertyInfo pinf = T.GetProperty("Modul");
                    System.Reflection.AssemblyDescriptionAttribute asmDesc = asmLoad.GetDescription();

                    //TORDALIO-Supported ?
                    if (asmDesc != null)
                    {
                        // The description is a '|'-separated list of flags. "TORDALIO Supported
                        // WF" marks support and records the version, and "TORDALIOGuiInvisible"
                        // hides the workflow from the GUI; both are matched exactly and
                        // case-sensitively.
                        string[] attribs = asmDesc.Description.Split(new char[] { '|' });
                        foreach (string sAttrib in attribs)
                        {
                            if (sAttrib.Equals("TORDALIO Supported WF"))
                            {
                                wfitem.SetTORDALIOSupported(true);

                                //Versionsnummer
                                System.Version asmVers = asmLoad.GetVersion();
                                if (asmVers != null)
                                {
                                    Console.WriteLine("Assembly Version : {0}", asmVers.ToString());
                                    wfitem.SetTORDALIOVersion(asmVers);
                                }
                            }

                            // Once the invisible flag has been seen, the workflow stays hidden
                            // from the GUI regardless of later flags.
                            if (sAttrib.Equals("TORDALIOGuiInvisible") || !wfitem.TORDALIOGuiVisible)
                            {
                                wfitem.SetTORDALIOGuiVisible(false);
                            }
                            else
                            {
                                wfitem.SetTORDALIOGuiVisible(true);
                            }
                        }
                    }

                    // Workflows with no Modul property, or whose Modul property has the type
                    // common_cs.UniarchModul, are not added.
                    if (pinf != null && !pinf.PropertyType.FullName.Equals("common_cs.UniarchModul"))
                    {
                        //DralaLio-Workflow (Rechnungswesen|Print Modul)
                        object objWf = null;
                        try
                        {
                            // The type needs a parameterless constructor; an exception here skips
                            // the workflow.
                            objWf = Activator.CreateInstance(T);
                        }
                        catch (Exception ex)
                        {
                            continue; //Workflow wird nicht hinzugefügt
                        }
                        

                        //Aktuelle Instance ist vom Typ UA.Dralalio_WF1
                        if (pinf != null && objWf != null)
                        {
                            // The instance's Modul value decides membership, so a workflow found
                            // in this module's folder is still ignored if it declares another
                            // module.
                            WF_MODUL modulWf = (WF_MODUL)pinf.GetValue(objWf, null);
                            if (modulWf.Equals(wfmodul))
                            {
                                // Equivalent to visible || !bIgnoreGuiListed: hidden workflows are
                                // added only when the caller passes false.
                                if ((!wfitem.TORDALIOGuiVisible && !bIgnoreGuiListed) || wfitem.TORDALIOGuiVisible)
                                {
                                    Console.WriteLine(string.Format("Modul : {0} -- {1} wird hinzugefügt", modulWf.ToString(), wfitem.WFFullName));
                                    WFOperationList.Add(item.Key, wfitem);
                                }
                                else
                                {
                                    Console.WriteLine(string.Format("Modul : {0} -- {1} wird nicht hinzugefügt (bIgnoreGuiListed: {2})", modulWf.ToString(), wfitem.WFFullName, bIgnoreGuiListed));
                                }

                            }
                            else
                            {
                                Console.WriteLine(string.Format("Modul : {0} -- {1} wird ignoriert", modulWf.ToString(), wfitem.WFFullName));
                            }
                        }

                    }
                }
            }

            // Replaces the whole list, so items added to _workflows since the last scan are
            // dropped unless they were found again on disk.
            this._workflows = WFOperationList.Values.ToList<WFItem>();

            

            return WfItemManagerStatus.OK;
        }

        /// <summary>
        /// Parses sWF with the path-reading constructor and removes the first list entry with the
        /// same base path, whatever its revision. It then deletes the .dll, .cs and .xoml of the
        /// revision named in sWF. File.Delete does not throw for a missing file, so a workflow
        /// without .cs or .xoml companions is fine. Returns OK whether or not an entry matched.
        /// </summary>
        public WfItemManagerStatus DeleteWorkflow(string sWF, WF_MODUL wfmodul)
        {
            //Löschen über (+ ohne) Update signifiziert den kompletten Workflow
            WFItem wfitem = new WFItem(sWF, wfmodul);
            // The search target must be set before FindIndex and is cleared right after.
            _wfItemToFind = wfitem;
            int nIndex = _workflows.FindIndex(FindWFName);
            _wfItemToFind = null;
            Console.WriteLine("Index : " + nIndex.ToString());
            if (nIndex != -1)
            {
                _workflows.RemoveAt(nIndex);

                File.Delete(wfitem.WFFullName);
                File.Delete(wfitem.CSFullName);
                File.Delete(wfitem.XOMLFullName);


                
            }

            return WfItemManagerStatus.OK;
        }

        /// <summary>
        /// With WfAddOption.NONE, a name already in the list gives ALREADY_EXISTS.
        /// </summary>
        public WfItemManagerStatus AddWorkflow(string sWF, WF_MODUL wfmodul)
        {
            return AddWorkflow(sWF, wfmodul, WfAddOption.NONE);
        }

        /// <summary>
        /// A new name is copied without a revision. An existing name gives ALREADY_EXISTS, unless
        /// ADD_REVISION is set, which copies it as the highest known revision + 1 and rescans the
        /// module. A copy failure of a new entry returns FILE_COPY_ERROR; otherwise a new entry returns NONE.
        /// </summary>
        public WfItemManagerStatus AddWorkflow(string sWF, WF_MODUL wfmodul, WfAddOption wfAddOption)
        {
            WfItemManagerStatus wfStatus = WfItemManagerStatus.NONE;
            // The target is the module folder plus the name of sWF without extension, at revision
            // -1, so a new workflow is copied as "Name.dll". GetTargetPath already ends with a
            // backslash.
            WFItem wfitemTemp = new WFItem(GetTargetPath(wfmodul) + Path.GetFileNameWithoutExtension(sWF), wfmodul, -1);

            _wfItemToFind = wfitemTemp;
            int nIndex = -1;
            
            // Lets AddWorkflow run before any GetWorkflows call.
            if (_workflows == null)
            {
                _workflows = new List<WFItem>();
            }
            if (_workflows != null)
            {
                nIndex = _workflows.FindIndex(FindWFName);
            }
            
            _wfItemToFind = null;
            Console.WriteLine("Index : " + nIndex.ToString());

            string targetPath = GetTargetPath(wfmodul);

            if (nIndex == -1)
            {
                //New Entry without version -> Standard Behaviour
                WfItemManagerStatus copyStatus = CopyFiles(sWF, wfitemTemp);
                if (copyStatus != WfItemManagerStatus.OK)
                {
                    return copyStatus;
                }
                _workflows.Add(wfitemTemp);
            }
            else
            {
                //Entry exists 
                switch (wfAddOption)
                {
                    case WfAddOption.ADD_REVISION:
                        WFItem wfitemKey = _workflows[nIndex];
                        // Scans the whole list for the highest revision of this base; an entry
                        // "Job" at Revision 2 gives 2, so the copy becomes "Job(3).dll".
                        int nLastRevision = GetLastRevision(wfitemKey, wfitemKey.WfModul);
                        // The new item's path is the module folder with the file name of sWF.
                        // Example: last revision -1 gives revision 0,
                        // "Name(0).dll".
                        WFItem itmNew = new WFItem(targetPath + Path.GetFileName(sWF), wfitemKey.WfModul, nLastRevision + 1);
                        _workflows.Add(itmNew);

                        // The following GetWorkflows call rebuilds _workflows from the folder with
                        // bIgnoreGuiListed true, so workflows marked invisible drop out of the
                        // list.
                        CopyFiles(sWF, itmNew);

                        //Workflowfiles update
                        GetWorkflows(wfmodul);

                        wfStatus = WfItemManagerStatus.OK;

                        break;
                    case WfAddOption.NONE:
                        wfStatus = WfItemManagerStatus.ALREADY_EXISTS;
                        break;
                    default:
                        break;
                }
                return wfStatus;
            }

            return wfStatus;
        }

        /// <summary>
        /// Calls Dirs.Initialize before each copy, then passes the copy to the job pool provider
        /// built from the system context, with the item's WFFullName as destination. A null or
        /// false result, or any exception, yields FILE_COPY_ERROR; only a true result gives OK.
        /// </summary>
        private WfItemManagerStatus CopyFiles(string sFile, WFItem item)
        {
            new Dirs().Initialize();

            WfItemManagerStatus status = WfItemManagerStatus.OK;

            try
            {
                UAManagement.BoolResult br = CHelpers.CreateJobPoolProvider(_sysContext).CopyJob(sFile, item.WFFullName, item.WfModul);
                if (br == null || !br.Result)
                    status = WfItemManagerStatus.FILE_COPY_ERROR;
            }
            catch (Exception ex)
            {
                status = WfItemManagerStatus.FILE_COPY_ERROR;
            }

            return status;
        }

        /// <summary>
        /// Returns the highest Revision among list entries with the same base path, or -1 when none
        /// matches or none has a revision. The wfmodul argument takes no part in the comparison.
        /// </summary>
        private int GetLastRevision(WFItem item, WF_MODUL wfmodul)
        {
            int nReturnValue = -1;

            foreach (WFItem itm in _workflows)
            {
                if (itm.WFWithoutRevision.Equals(item.WFWithoutRevision))
                {
                    if (itm.Revision > nReturnValue)
                    {
                        nReturnValue = itm.Revision;
                    }
                }
            }

            return nReturnValue;
        }

        /// <summary>
        /// Compares base paths with ordinal, case-sensitive equality, so revisions are ignored but
        /// "job" and "Job" count as different.
        /// </summary>
        private bool FindWFName(WFItem wfitem)
        {
            return wfitem.WFWithoutRevision == _wfItemToFind.WFWithoutRevision;
        }

        

        /// <summary>
        /// Returns the module folder with a trailing backslash, for use as a prefix. None throws,
        /// and SS500 or any other value returns an empty string, which leaves only the bare file
        /// name.
        /// </summary>
        private string GetTargetPath(WF_MODUL wfmodul)
        {
            string targetPath = string.Empty;
            switch (wfmodul)
            {
                case WF_MODUL.Rechungswesen:
                    targetPath = CHelpers.CleanPath(_sInitialDirectory) + @"\Rechnungswesen\";
                    break;
                case WF_MODUL.Allgemein:
                    targetPath = CHelpers.CleanPath(_sInitialDirectory) + @"\Allgemein\";
                    break;
                case WF_MODUL.None:
                    throw new Exception("WF_MODUL.None wird nicht unterstützt.");
                case WF_MODUL.SS500:
                default:
                    break;
            }

            return targetPath;
        }

        
    }
}
