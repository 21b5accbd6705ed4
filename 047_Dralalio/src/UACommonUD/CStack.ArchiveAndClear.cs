/*
 * Runs the closing steps for a stack of folders: internal archiving, export to an external
 * document store, deletion of folders and documents from the project database, and adding files as
 * a new folder. Archivieren runs ArchivierenIntern first and, when deep links are on, flags the
 * documents that run archived. It then calls ArchivierenExtern, which reads export settings from
 * the system context (replaced by mandant DMS settings when these may override them).
 * ArchivierenExtern either launches an external exe per document or passes the stack to the
 * exporter class chosen by XMLExportVersion. ClearExt walks folders, documents and pages over one
 * ODBC connection and collects change event args that it raises or queues afterwards; DeleteFolder
 * and AllowDelete guard removal with a count of fixed but unexported documents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using Dralalio.UACommonUD;
using UAManagement;
using Dralalio.Context;
using common_cs;
using UAManagement.Logging;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.Common;


using Helpers = UAManagement.Helpers;
using UAManagement.SystemClasses;
namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {
        /// <summary>
        /// Returns whether the export ran, not which route was taken. The process route reports
        /// true as soon as the launches are issued, so its result says nothing about whether those
        /// launches succeed.
        /// </summary>
        public bool ArchivierenExtern()
        {
            // bRetVal means "export through the external process". It can only become true for the
            // DralaLio module with ExportDMSAsProcess set; every other module exports in process.
            bool bRetVal = false;
            if (Modul == UniarchModul.DralaLio)
                bRetVal = _SystemContext.Data.ExportDMSAsProcess;
            else
            { bRetVal = false; }



            // If the configured AD2EDE executable is missing, the export falls back to the
            // in-process exporters even when the setting asks for the process route.
            if (!File.Exists(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE))
                bRetVal = false;

            #region get correct DMS Connectivity
            // These defaults stay in force for modules other than DralaLio and Uniconomy: empty
            // path, DEFAULT format, no post-execution info.
            string oPath = "";
            ExtDmsOutFileType ft = ExtDmsOutFileType.DEFAULT;
            bool bWithBranding = false;
            bool bWithOrigins = false;
            bool bXMLOnly = false;
            PostExecutingInfo postExeInfo = null;

            if (Modul == UniarchModul.DralaLio)
            {
                ft = _SystemContext.Data.ExtDmsUDOutFileFormat;
                oPath = _SystemContext.Data.DirectoryContext.ExtDMSPath;
                postExeInfo = _SystemContext.Data.DmsExportPostExecutingUD;
                bWithOrigins = _SystemContext.Data.ExtDMSExportWithOrigins;
                bWithBranding = _SystemContext.Data.ExtDmsExportWithAnnoBranding;
                bXMLOnly = _SystemContext.Data.ExtDmsExportXmlOnly;
                // When the mandant may override global settings, all six values are replaced
                // together, so a mandant cannot take only some of them.
                if ((MandantContext.Data.DmsSettings != null) && MandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
                {
                    // The mandant's format goes through its string form and back into
                    // ExtDmsOutFileType. An empty string or a failed parse falls back to DEFAULT
                    // rather than keeping the global format.
                    string s = MandantContext.Data.DmsSettings.OutFileFormat.ToString();
                    if (string.IsNullOrEmpty(s) || !Enum.TryParse(s, out ft))
                        ft = ExtDmsOutFileType.DEFAULT;
                    oPath = MandantContext.Data.DmsSettings.ExportFolder;
                    postExeInfo = MandantContext.Data.DmsSettings.DMSPostExecutingInfo;
                    bXMLOnly = MandantContext.Data.DmsSettings.XmlOnly;
                    bWithOrigins = MandantContext.Data.DmsSettings.WithOrigins;
                    bWithBranding = MandantContext.Data.DmsSettings.WithAnnoBranding;
                }
            }
            else if (Modul == UniarchModul.Uniconomy)
            {
                // The Uniconomy module always uses the DEFAULT format without branding or origins,
                // and uses its own path, XML-only flag and post-execution info.
                ft = ExtDmsOutFileType.DEFAULT;
                oPath = _SystemContext.Data.DirectoryContext.ExtDMSPathUC;
                bXMLOnly = _SystemContext.Data.ExtDmsExportXmlOnlyUC;
                postExeInfo = _SystemContext.Data.DmsExportPostExecutingUC;
                bWithBranding = false;
                bWithOrigins = false;
            }
            #endregion
            bool bRet = false;
            bool bExpFileCountExceeds = false;
            bool bFAExported = false;
            string exportXmlFileName = "";
            // With FBASCExport on, the FBASC exporter is used regardless of XMLExportVersion, but
            // the process route still takes precedence when bRetVal is true.
            if (Modul == UniarchModul.DralaLio && _SystemContext.Data.FBASCExport)
            {
                if (bRetVal)
                {
                    ArchiveExternAsAsyncProcess();
                    bFAExported = true;
                }
                else
                {
                    CExternArchiveFBASC _archiv = new CExternArchiveFBASC(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    // ExpStapel exports the whole stack. ExportXmlFileName and ExpFileCountExceeds
                    // are read only after it returns, because they describe that run.
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
            }
            else if (!bRetVal)
            {
                // XMLExportVersion picks exactly one exporter: 0 uses CExternArchive, 1 uses V2, 2
                // uses V3, 3 uses the VALLERA class and 4 to 11 use V5 to V12. Any other value
                // builds none, so bFAExported stays false, the XML name stays empty and no
                // post-execution starts.
                if (_SystemContext.Data.XMLExportVersion == 0)
                {
                    CExternArchive _archiv = new CExternArchive(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 1)
                {
                    CExternArchiveV2 _archiv = new CExternArchiveV2(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 2)
                {
                    CExternArchiveV3 _archiv = new CExternArchiveV3(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 3)
                {
                    CExternArchive_VALLERA _archiv = new CExternArchive_VALLERA(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 4)
                {
                    CExternArchiveV5 _archiv = new CExternArchiveV5(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 5)
                {
                    CExternArchiveV6 _archiv = new CExternArchiveV6(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 6)
                {
                    CExternArchiveV7 _archiv = new CExternArchiveV7(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 7)
                {
                    CExternArchiveV8 _archiv = new CExternArchiveV8(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 8)
                {
                    CExternArchiveV9 _archiv = new CExternArchiveV9(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 9)
                {
                    CExternArchiveV10 _archiv = new CExternArchiveV10(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 10)
                {
                    CExternArchiveV11 _archiv = new CExternArchiveV11(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                else if (_SystemContext.Data.XMLExportVersion == 11)
                {
                    CExternArchiveV12 _archiv = new CExternArchiveV12(_SystemContext, _MandantContext, _UserContext, oPath, StackManager.ExternFibu, ft, Modul);
                    _archiv.ExportWithOrigins = bWithOrigins;
                    _archiv.ExportWithAnnoBranding = bWithBranding;
                    _archiv.OnlyXML = bXMLOnly;
                    bFAExported = _archiv.ExpStapel(this);
                    exportXmlFileName = _archiv.ExportXmlFileName;
                    bExpFileCountExceeds = _archiv.ExpFileCountExceeds;
                }
                
                // The backlog warning is shown at most once per stack instance because the flag is
                // cleared after showing. It is only checked on this versioned branch, not after
                // the FBASC exporter.
                if (bExpFileCountExceeds && _bShowExpFileCountExceedsMsg)
                {
                    _SystemContext.Resources.MessageBox.Show("Es wurde eine große Anzahl von Exporten nicht abgearbeitet. Dies kann das Archivieren verlangsamen.", "Archivieren", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    _bShowExpFileCountExceedsMsg = false;
                }
            }
            else
            {
                // The process route is also taken here for modules without FBASCExport, and it
                // counts as exported immediately.
                ArchiveExternAsAsyncProcess();
                bFAExported = true;
            }
            // Post-execution only follows an in-process export. It needs a successful result,
            // permission to start, an existing application file and an existing XML file, so an
            // empty exportXmlFileName blocks it.
            if (!bRetVal)
            {
                if (postExeInfo != null && bFAExported             // export was successful
                    && postExeInfo.AllowStartApplication
                    && !string.IsNullOrEmpty(postExeInfo.ApplicationPath)
                    && File.Exists(postExeInfo.ApplicationPath)    // apppath is existing
                    && File.Exists(exportXmlFileName)              // there is a valid xmlfile
                    )
                {
                    // The XML path is wrapped in double quotes so that a path with spaces reaches
                    // the application as one argument, e.g. C:\Export\a b.xml becomes "C:\Export\a
                    // b.xml".
                    CHelpers.StartProcess(postExeInfo.ApplicationPath, String.Format(@"""{0}""", exportXmlFileName), true);
                }
            }
            // The caller gets the export result. Archivieren ignores this value.
            return bFAExported;
        }

        /// <summary>
        /// Every top-level item is cast to CFolder here, so documents lying directly in the stack
        /// are not expected on this route. Documents without an ArchivID are exported through their
        /// own ArchivierenExtern instead of the exe.
        /// </summary>
        private void ArchiveExternAsAsyncProcess()
        {
            // The delay grows by 200 for each launched document across all folders, e.g. the first
            // three get 200, 400 and 600. Documents without an ArchivID do not advance it.
            int delay1 = 200;
            foreach (CFolder _folder in ItemCollection)
            {
                foreach (CCapUDDocument _doc in _folder.ItemCollection)
                {
                    if (!string.IsNullOrWhiteSpace(_doc.ArchivID))
                    {
                        // The user's short name and password are joined with ';' and encrypted,
                        // and the result is passed as the --user argument to the external exe.
                        Helpers.Blowfish blowFish = new Helpers.Blowfish("<BLOWFISH_KEY>");
                        string woerter = _UserContext.Data.StrKuerzel + ";" + _UserContext.Data.StrPasswd;
                        string cryptText = blowFish.Encrypt(woerter);

                        // Process.Start does not wait for the exe, so the document is marked as
                        // DMS-exported as soon as the launch is issued, not when the export
                        // finishes.
                        Process.Start(_UserContext.Data.SystemContext.Data.DirectoryContext.Exe.AD2EDE, String.Format("--uid={0} --user={1} --delay={2}", _doc.ArchivID, cryptText, delay1));
                        // when manual exporting to DMS, we dont have the exportstate set, so WE HAVE TO DO THIS
                        DocState docState = _doc.DocumentState;
                        // The existing flags from ExportStatus are kept and DMS_EXPORTED is OR-ed
                        // in. The whole DocState is then assigned back through the property so its
                        // setter receives the change.
                        docState.ExportingState = _doc.ExportStatus | ExportingState.DMS_EXPORTED;
                        _doc.DocumentState = docState;
                        delay1 += 200;
                    }
                    else
                        _doc.ArchivierenExtern();
                }
            }
        }

        /// <summary>
        /// this method exports all Docs independent from the CArchivierenCriteria
        /// </summary>
        /// <returns></returns>
        public int Archivieren()
        {
            // The return value is the result of ArchivierenIntern, or 0 when internal archiving is
            // disabled; the external export result is not included.
            int iRetVal = 0;
            bool bArchiveIntern = true;
            bool bArchiveExtern = false;
            // For modules other than DralaLio and Uniconomy, the defaults apply: archive
            // internally, never export.
            if (Modul == UniarchModul.DralaLio)
            {
                bArchiveIntern = _SystemContext.Data.ArchiveIntern;
                bArchiveExtern = _SystemContext.Data.ArchiveExtern;
                // The mandant override only changes whether to export, not whether to archive
                // internally.
                if ((MandantContext.Data.DmsSettings != null) && MandantContext.Data.DmsSettings.AllowOverwriteGlobalSettings)
                {
                    bArchiveExtern = MandantContext.Data.DmsSettings.AllowExport;
                }
            }
            else if (Modul == UniarchModul.Uniconomy)
            {
                bArchiveIntern = _SystemContext.Data.ArchiveInternUC;
                bArchiveExtern = _SystemContext.Data.ArchiveExternUC;
            }

            // Export also needs the current user's CanDMSExport right, whichever module set the
            // flag.
            if (bArchiveExtern)
                bArchiveExtern = bArchiveExtern && _UserContext.Data.CanDMSExport;
                
            // Internal archiving runs before the deep-link scan so that
            // LastArchivierenInternResult reflects this run when JustAchived is computed.
            if (bArchiveIntern)
                iRetVal = ArchivierenIntern();

            // Deep links are used only when DeepLinkModeByExport is positive and a web host URI is
            // configured.
            bool useDeepLink = _SystemContext.Data.DeepLinkModeByExport > 0
                && !string.IsNullOrEmpty(_SystemContext.Data.UAWebHostUri);
            List<CCapUDDocument> archivedDocs = null;
            // Every document gets JustAchived set, true or false, but only the true ones are kept
            // in the list, so the reset below touches exactly those. JustAchived is therefore true
            // only while ArchivierenExtern runs.
            if (useDeepLink)
            {
                archivedDocs = new List<CCapUDDocument>();
                foreach (IStackItem item in ItemCollection)
                {
                    if (item.IsFolder)
                    {
                        // Unlike the process-based export, this scan handles both folders and
                        // documents at the top level of the stack, choosing by IsFolder.
                        CFolder folder = item as CFolder;
                        foreach (CCapUDDocument doc in folder.ItemCollection)
                        {
                            // A document counts as just archived only when its last internal
                            // result has a value and that value is OK; an empty result counts as
                            // not archived.
                            doc.JustAchived = doc.LastArchivierenInternResult.HasValue && doc.LastArchivierenInternResult.Value == CCapUDDocument.ArchivierenInternResult.OK;
                            if (doc.JustAchived)
                                archivedDocs.Add(doc);
                        }
                    }
                    else
                    {
                        CCapUDDocument doc = item as CCapUDDocument;
                        doc.JustAchived = doc.LastArchivierenInternResult.HasValue && doc.LastArchivierenInternResult.Value == CCapUDDocument.ArchivierenInternResult.OK;
                        if (doc.JustAchived)
                            archivedDocs.Add(doc);
                    }
                }
            }
            if (bArchiveExtern)
            {
                ArchivierenExtern();
            }

            if (useDeepLink)
            {
                // The flag is cleared after the export so it cannot leak into a later archiving
                // run.
                for (int i = 0; i < archivedDocs.Count; i++)
                {
                    archivedDocs[i].JustAchived = false;
                }
            }

            return iRetVal;
        }

        /// <summary>
        /// fires an event if stack was modified
        /// </summary>
        protected virtual void OnStackModified(StackChangedEventArgs args)
        {
            // The event is raised only when someone has subscribed. The optional log call comes
            // first, so the log entry exists even if a handler throws.
            if (StackModified != null)
            {
                if(FirstChanceExceptionLogger.IncludeEvents)
                    FirstChanceExceptionLogger.Log(args.ToString(), ProductName.ENLIGHTEN);
                //for all events we update the component
                StackModified(this, args);
            }
        }

        /// <summary>
        /// fires an event if associated doc was moved
        /// </summary>
        protected virtual void OnDocMoved(ObjectMovedEventArgs args)
        {
            // Raises DocMoved with this stack as sender, and only when handlers are attached.
            if (DocMoved != null)
            {
                DocMoved(this, args);
            }
        }

        /// <summary>
        /// Loescht eine Mappe mit smtl. Doks aus dem Projekt.
        /// Ggf werden vorher unexportierte Dokumente
        /// mit dem Status fix gesucht. Hat diese Suche Erfolg,
        /// wird die Loeschung abgebrochen
        /// </summary>
        /// <returns></returns>
        public bool DeleteFolder(CFolder folder)
        {
            // This overload owns its connection: AllowDelete and Delete both use it, and it is
            // closed afterwards if open. Unlike the other overload, the remaining folders are not
            // renumbered.
            OdbcConnection _con = new OdbcConnection(SystemContext.Data.DBContext.ConnStrUD);
            if (!folder.AllowDelete(_con))
            {
                _SystemContext.Resources.MessageBox.ShowError("In der Mappe befinden sich nicht exportierte Dokumente mit dem Status 'Fix'.\n\nDer Vorgang wird abgebrochen!", "Bririvan");
                return false;
            }
            else
            {
                // The folder leaves the stack before the database delete, so a false result from
                // Delete still leaves it removed from the collection. Messages are suppressed only
                // while Delete runs.
                Remove(folder);
                folder.SuspressMessage = true;
                bool bRetVal = folder.Delete(_con);
                folder.SuspressMessage = false;
                if (_con.State == System.Data.ConnectionState.Open)
                    _con.Close();
                return bRetVal;
            }
        }

        /// <summary>
        /// This overload uses the caller's connection and leaves it in whatever state it finds it.
        /// It renumbers the remaining folders from 1, e.g. deleting the second of three leaves
        /// positions 1 and 2.
        /// </summary>
        public bool DeleteFolder(CFolder folder, OdbcConnection con)
        {
            if (!folder.AllowDelete(con))
            {
                _SystemContext.Resources.MessageBox.ShowError("In der Mappe befinden sich nicht exportierte Dokumente mit dem Status 'Fix'.\n\nDer Vorgang wird abgebrochen!", "Bririvan");
                return false;
            }
            else
            {
                Remove(folder);
                folder.SuspressMessage = true;
                bool bRetVal = folder.Delete(con);
                // The counter starts at 1 and every item in ItemCollection is cast to CFolder, so
                // this step assumes the stack holds only folders.
                int count = 1;
                foreach (CFolder _folder in ItemCollection)
                {
                    _folder.Pos = count;
                    count++;
                }
                folder.SuspressMessage = false;
                return bRetVal;
            }
        }
        /// <summary>
        /// Deletion is allowed when the fix-after-export mode is off. Otherwise, the count of fixed
        /// but unexported documents must be zero or less, and the DMS-type flag is passed as the
        /// count's second argument; only one of the two count calls runs since the flag is a bool.
        /// </summary>
        public bool AllowDelete(OdbcConnection con)
        {
            return
                (SystemContext.Data.DeleteFixDocOnlyAfterExportMode == false
                ||
                (SystemContext.Data.DeleteFixDocOnlyAfterExportDMSType == true
                && GetFixedDocAndNotExportedCount(con, true) <= 0)
                ||
                (SystemContext.Data.DeleteFixDocOnlyAfterExportDMSType == false
                && GetFixedDocAndNotExportedCount(con, false) <= 0)
                );
        }

            /// <summary>
            /// loescht alle unfixierten docs im projekt.
            /// alle gesetzten vars
            /// durchnummerierung der mappen wird nicht vorgenommen!
            /// </summary>
            /// <returns></returns>
            public bool ClearExt()
        {
            //prepare connection
            OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);

            // bIntegretyOK goes false when any tolerated delete throws or the whole run aborts,
            // and it is the return value. bSuccess tracks whether every folder could be removed
            // and only decides whether the final message appears.
            bool bIntegretyOK = true;
            List<FolderChangedEventArgs> lstFolderChangedArgs = new List<FolderChangedEventArgs>();
            List<Dralalio.Common.DocChangedEventArgs> lstDocChangedArgs = new List<Dralalio.Common.DocChangedEventArgs>();
            List<PageChangedEventArgs> lstPageChangedArgs = new List<PageChangedEventArgs>();


            // The page total across all documents sets the range of the second progress bar, which
            // then steps once per deleted page.
            int iPages = 0;
            foreach (CFolder folder in ItemCollection)
                foreach (CCapUDDocument _doc in folder.ItemCollection)
                    iPages += _doc.CountPages;
            _SystemContext.Resources.ProgressInfo.BarCount = 2;
            _SystemContext.Resources.ProgressInfo.Start(0, ItemCollection.Count, "Verarbeite Mappe", true);
            _SystemContext.Resources.ProgressInfo.Start2(0, iPages, "Lösche Dokumente der Mappe");

            bool bSuccess = true;
            try
            {

                // One connection is opened for the whole run and closed in finally, even after an
                // error.
                if (con.State != System.Data.ConnectionState.Open)
                    con.Open();

                //foreach cfolder in the packet
                foreach (CFolder folder in ItemCollection)
                {
                    // A single undeletable document keeps its folder. The remaining documents of
                    // that folder are still processed and deleted if allowed.
                    bool bAllowDeleteFolder = true;
                    //update status info: Mappe verarbeiten...
                    _SystemContext.Resources.ProgressInfo.Step(-1, string.Format("Verarbeite Mappe {0}", folder.Name), true);
                    _SystemContext.Resources.ProgressInfo.Step2(0, string.Format("Lösche Dokumente der Mappe {0}", folder.Name));
                    // One command is reused for every statement. Each statement has one positional
                    // '?' placeholder, so the parameters are cleared before each new value is
                    // added.
                    OdbcCommand cmd = new OdbcCommand("", con);
                    // Document args are collected per folder and page args per document. ToArray
                    // copies each list before the next Clear, so earlier event args keep their
                    // contents.
                    lstDocChangedArgs.Clear();
                    //foreach Heft in the CFolder
                    foreach (CCapUDDocument _doc in folder.ItemCollection)
                    {
                        // Documents that refuse deletion produce no database deletes and no event
                        // args.
                        if (!_doc.AllowDelete())
                        {
                            bAllowDeleteFolder = false;
                            continue;
                        }
                        lstPageChangedArgs.Clear();
                        //foreach item in Heft
                        foreach (CPage page in _doc.ItemCollection)
                        {
                            //SQLDelete SYS_DMS_DOC
                            cmd.CommandText = "DELETE FROM SYS_DMS_DOC WHERE SYS_ID = ?";
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("", page.Data.SYS_ID);
                            cmd.ExecuteNonQuery();
                            _SystemContext.Resources.ProgressInfo.Step2(-1, page.DocFile.Data.SYS_ID + "." + page.DocFile.Data.EXTENSION);
                            //delete the file
                            if (page.DocFile != null)
                                page.DocFile.Delete(con);
                            if (page.AnnoFile != null)
                                page.AnnoFile.Delete(con);
                            if (page.FullTextFile != null)
                                page.FullTextFile.Delete(con);
                            if (page.ThumbFile != null)
                                page.ThumbFile.Delete(con);

                            lstPageChangedArgs.Add(new PageChangedEventArgs(CONTAINER_ACTION.DELETED, PAGE_ACTION.PAGE_DELETED, page.Data.SYS_ID, page.DocFile.Data.SYS_ID));
                        }
                        lstDocChangedArgs.Add(new Dralalio.Common.DocChangedEventArgs(CONTAINER_ACTION.DELETED, _doc.Guid, lstPageChangedArgs.ToArray()));

                        // Pages of the document are deleted before its Heft row.
                        cmd.Parameters.Clear();
                        //SQLDelete SYS_DMS_PAGES in current Heft
                        cmd.CommandText = "DELETE FROM SYS_DMS_PAGES WHERE HEFT_ID = ?";
                        cmd.Parameters.AddWithValue("", _doc.Guid);

                        cmd.ExecuteNonQuery();

                        cmd.Parameters.Clear();
                        //SQLDelete SYS_DMS_HEFT in folder
                        cmd.CommandText = "DELETE FROM SYS_DMS_HEFT WHERE ID = ?";
                        cmd.Parameters.AddWithValue("", _doc.Guid);
                        cmd.ExecuteNonQuery();

                        //SQLDelete SYS_INDEX in folder
                        cmd.CommandText = "DELETE FROM SYS_INDEX WHERE HEFT_ID = ?";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", _doc.Guid);
                        // The index collection is cleared through CapIndexCollection before the
                        // SYS_INDEX statement runs.
                        CapIndexCollection.DeleteAll(_doc.Guid, _SystemContext, con);

                        // Failures of the index and booking deletes are recorded in bIntegretyOK
                        // and the run goes on. A failure in the page, Heft or folder deletes
                        // instead jumps to the outer catch and stops all remaining folders.
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            bIntegretyOK = false;
                        }

                        //SQLDelete SYS_BU_MAIN
                        cmd.CommandText = "DELETE FROM SYS_BU_MAIN WHERE HEFT_ID = ?";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", _doc.Guid);
                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            bIntegretyOK = false;
                        }

                        //SQLDelete SYS_BU_SPLIT
                        cmd.CommandText = "DELETE FROM SYS_BU_SPLIT WHERE HEFT_ID = ?";
                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("", _doc.Guid);

                        try
                        {
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            bIntegretyOK = false;
                        }

                        //neuer Code für folderModified 
                        if (!bAllowDeleteFolder)
                        {
                            // Once the folder is known to stay, positions are recalculated after
                            // each further deleted document so the remaining documents stay
                            // numbered.
                            folder.RecalcDocumentPositions();
                        }
                    }
                    // The folder row is deleted only when every document in it was deletable. Its
                    // event then carries the document args; a kept folder reports CONTENT_CHANGED
                    // without them.
                    if (bAllowDeleteFolder)
                    {
                        cmd.Parameters.Clear();
                        //SQLDelete SYS_MAPPEN
                        cmd.CommandText = "DELETE FROM SYS_MAPPEN WHERE ID = ?";
                        cmd.Parameters.AddWithValue("", folder.Guid);
                        cmd.ExecuteNonQuery();
                        lstFolderChangedArgs.Add(new FolderChangedEventArgs(CONTAINER_ACTION.DELETED, folder.Guid, lstDocChangedArgs.ToArray()));
                    }
                    else
                    {
                        //neuer Code für folderModified 
                        bSuccess = false;
                        lstFolderChangedArgs.Add(new FolderChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, folder.Guid));
                    }
                }

            }
            catch (Exception e)
            {
                // An unexpected error stops processing of the remaining folders and shows the
                // error text; deletes already executed are not undone.
                bIntegretyOK = false;
                _SystemContext.Resources.MessageBox.ShowError("Beim Löschen ist ein Fehler aufgetreten:\n\n" + e.Message, "Löschen");
            }
            finally
            {
                con.Close();
            }

            // Only the second progress bar is stopped here. Reload runs after the connection is
            // closed, so it sees the deletes that were executed.
            _SystemContext.Resources.ProgressInfo.Stop2();
            Reload();

            // While the stack is updating, the folder args are queued instead of raised, so
            // subscribers get them later rather than one event now.
            if (!Updating)
            {
                OnStackModified(new StackChangedEventArgs(CONTAINER_ACTION.CONTENT_CHANGED, Guid, lstFolderChangedArgs.ToArray()));
            }
            else
            {
                AddFolderChangedEventArgsWithLock(lstFolderChangedArgs.ToArray());
            }
            
            // The information message appears when at least one folder was kept because of a
            // document that could not be deleted, separate from the integrity result.
            if (!bSuccess)
            {
                //delete not successfull
                MessageBox.Show("In Ihrer Auswahl befanden sich Dokumente mit dem mit dem Status 'Fix'.\r\n\r\nDiese konnten nicht gelöscht werden.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // True means no tolerated delete failed and no exception aborted the run; kept folders
            // do not make it false.
            return bIntegretyOK;
        }
        /// <summary>
        /// Collects the names of files that failed and shows them in one warning after the add,
        /// then returns the inner result unchanged. No message appears when the list is empty.
        /// </summary>
        public bool AddFile(List<String> filenames, bool? bShowProgress = false, bool bDeleteSourceFile = false)
        {
            List<String> lstWronFiles = new List<string>();
            bool bRetVal = AddFile(filenames, ref lstWronFiles, bShowProgress, bDeleteSourceFile);
            if (lstWronFiles.Count > 0)
            {
                string sMsg = "Datei(en), die nicht hinzugefügt werden konnte(n) oder Fehler bei der Verarbeitung ausgelöst haben : \n\n\r";
                foreach (string s in lstWronFiles)
                {
                    sMsg += s + "\n\r";
                }
                MessageBox.Show(sMsg, "Datei hinzuladen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return bRetVal;
        }

        public bool AddFile(List<String> filenames, ref List<String> lstErrors, bool? bShowProgress = false, bool bDeleteSourceFile = false, AdjustColorType? colorType = null)
        {
            CFolder mappe = null;
            //create a new CFolder object
            mappe = new CFolder(null, "Mappe " + DateTime.Now.ToString("M"), Guid, CountItems + 1, this, _modul);
            // The handlers are attached before AddFolder so that changes made while adding and
            // filling the folder reach this stack.
            mappe.FolderModified += new EventHandler<FolderChangedEventArgs>(mappe_FolderModified);
            mappe.DocStateChanged += new EventHandler<DocStateChangedEventArgs>(CStack_DocStateChanged);
            mappe.FolderType = FolderTypes.NORMAL;
            mappe.Ersteller = _UserContext.Data.StrKuerzel;
            mappe.ARO = ARO;
            //add mappe to the stack
            AddFolder(mappe, -1);

            // After the folder is in the stack, the work passes to the overload that fills an
            // existing folder, with the same error list.
            return AddFile(filenames, mappe, ref lstErrors, bShowProgress, bDeleteSourceFile, colorType);
        }

        /// <summary>
        /// Same reporting wrapper for an existing folder. Delete-source and colour options are not
        /// passed, so their defaults apply.
        /// </summary>
        public bool AddFile(List<String> filenames, CFolder mappe, bool? bShowProgress = false)
        {
            List<String> lstWronFiles = new List<string>();
            bool bRetVal = AddFile(filenames, mappe, ref lstWronFiles, bShowProgress);
            if (lstWronFiles.Count > 0)
            {
                string sMsg = "Datei(en), die nicht hinzugefügt werden konnte(n) oder Fehler bei der Verarbeitung ausgelöst haben : \n\n\r";
                foreach (string s in lstWronFiles)
                {
                    sMsg += s + "\n\r";
                }
                MessageBox.Show(sMsg, "Datei hinzuladen...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return bRetVal;
        }
    }
}
