/*
 * Extends CapInstance with the document-processing features: the KoSIT validation daemon, KoSIT
 * reports, static statistics queries, the WE_CHECKED flag, analysis of archived documents,
 * archiving of the current stack and the booking period. The external Fibu interface, the document
 * viewer and the document manager are attached through property setters that follow one pattern.
 * The old object is detached first and the new one is stored. It is wired up at once only when
 * SuccessfullRegistered is already true; otherwise it is only stored. Most remaining properties
 * read and write fields on _SystemContext or _MandantenContext, so their values are shared with
 * all code that holds the same contexts.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using AnnotationDocumentControl;
using UAManagement;
using UADocManagerCtrl;
using System.Data.Odbc;
using Dralalio.DB;
using common_cs;
using UACommonDlg;
using Dralalio.UACommonDlg;
using System.Data.SqlClient;
using Dralalio.Common;
using Dralalio.Bririvan.UDDataUICtrl;
using UAManagement.Helpers;
using Dralalio.Viewer.Controls.DocViewerCtrl;
using Dralalio.Viewer.Controls.AnnoDocViewerCtrl;
using UAManagement.Context;
using Dralalio.Viewer.Controls.UADocManagerCtrl;
using Dralalio.UACommonDlg.Wawi;
using CefSharp;
using System.Runtime.InteropServices;
using UAManagment.UserStatistics;
using UAManagement.Vorgang;
using Dralalio.UACommonUD.Statistics;
using Dralalio.UACommon;
using UAManagement.Fibu;
using static UAManagement.Capture.Stapel;
using System.Text.RegularExpressions;
using Dralalio.ApproveService;
using Dralalio.UAServiceLib;
using DocViewerBase;
using Dralalio.UACommonUD;
using Dralalio.Context;


namespace Dralalio
{
    /// <summary>
    /// Enthält die UD-fähige Implementierung der Klasse CapInstance
    /// </summary>
    public partial class UDInstance : CapInstance
    {
        #region private/protected members

        private Thread oThreadKontoAbgleich;
        /// <summary>
        /// Told to refresh its WE check state by SetWE_Checked after the flag has been written to
        /// SYS_INDEX.
        /// </summary>
        private BuWkControllerFat _buWkController;
        private BuWkModul _BuWkViewer = null;
        /// <summary>
        /// Backing field for AutoRetransfer; starts as false.
        /// </summary>
        private bool _bAutoRetransfer = false;

        // Dokumentenviewer
        private DocViewer _UADocViewer = null;
        /// <summary>
        /// Backing field that SetVerwaltungTabAktiv uses directly; the ExternFibu registration code
        /// goes through the UADataUI property instead.
        /// </summary>
        private UDDataUI _UADataUI;

        private Common.Tool _AnnDocViewerTool;

        // Journal
        private IUDJournal _UDSepaJournal;

        private UDLiefBaseCtrl _UDLief;
        /// <summary>
        /// Receives the document IDs selected in the document manager, but only if it implements
        /// IDocumentIDsSelectable.
        /// </summary>
        private IUDJournal _UDJournal;

        // Vorgange
        private UAVorgangCtrl _UAVorgang;

        // Job
        private UAJobCtrl _UAJob;

        private bool _bArchiveAsPdfFlag = false;

        // ZUGFeRD
        private ZUGFeRDManager _ZUGFeRD;

        #endregion

        #region imports

        /// <summary>
        /// Native entry point used by StartJavaDaemon; strings are marshalled as ANSI and the cdecl
        /// convention is used, so the parameter order and types must match the native export
        /// exactly.
        /// </summary>
        [DllImport("uakosit.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern bool StartKositDaemon(string pathJava, string jarFileName, string pathKositBase, int port);

        /// <summary>
        /// Binds the export named ConvertMask2V4 in commonVALLERA.dll; it takes no arguments and
        /// returns an int.
        /// </summary>
        [DllImport("commonVALLERA.dll", EntryPoint = "ConvertMask2V4")]
        public static extern int ConvertMask2V4();


        #endregion


        #region methods

        /// <summary>
        /// Startet den KoSIT Daemon.
        /// 
        /// Dieser stellt einen lokalen Service auf Port 8099 bereit. Bei diesem kann ein KoSIT Validierungsrequest gestellt werden.
        /// </summary>
        public void StartJavaDaemon()
        {
            // UA.ini sits in a TORDALIO folder under the common application data directory; the
            // jar name and the port are both read from its KOSIT section.
            string UAIniPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TORDALIO"), "UA.ini");
            // When the ini has no VALIDATIONTOOL entry, the given standalone jar name is used.
            string jarFileName = CHelpFunctions.GetValueFromUnidesIni("KOSIT", "VALIDATIONTOOL", @"validationtool-1.5.0-standalone.jar", UAIniPath);
            // Everything for KoSIT lives under DEF_BIN\KoSIT: the Java runtime in Runtime and the
            // validator jar in Validator.
            string kositBaseDir = Path.Combine(_SystemContext.Data.DirectoryContext.DEF_BIN, @"KoSIT");
            string javaDir = Path.Combine(kositBaseDir, @"Runtime");
            string javaBinDir = Path.Combine(javaDir, @"bin");
            string validatorDir = Path.Combine(kositBaseDir, @"Validator");
            string cmdFile = Path.Combine(validatorDir, jarFileName);
            string scenarios = Path.Combine(validatorDir, "scenarios.xml");
            string javabin = Path.Combine(javaBinDir, @"java.exe");
            CConnectionContext connCxtMand = new CConnectionContext();
            connCxtMand.Init();
            string connStrUD = connCxtMand.ConnStrUD;

            // With no PORT entry the daemon listens on 8099, the port named in the summary.
            int port = CHelpFunctions.GetPrivateProfileInt("KOSIT", "PORT", 8099, UAIniPath);

            // Aus 32 Bit Prozess nur 32 Bit Java möglich
            string pathJava = Path.Combine(kositBaseDir, @"Runtime");
            // The native call receives the Runtime and Validator directories plus the bare jar
            // name, not the full java.exe or jar paths.
            string pathKositBase = Path.Combine(kositBaseDir, @"Validator");

            string jarFileNameThread = jarFileName;


            // Fire-and-forget: StartJavaDaemon returns at once, the bool result of the native call
            // is discarded, and the caller never learns whether the daemon started.
            Task.Run(() =>
            {
                // Any exception is swallowed here, including a DllNotFoundException or
                // EntryPointNotFoundException when uakosit.dll or its export cannot be loaded.
                try
                {
                    StartKositDaemon(pathJava, jarFileNameThread, pathKositBase, port);
                }
                catch (Exception)
                {
                    // ignore on exception
                }
                ;
            });
        }

        /// <summary>
        /// Returns a KoSIT report only for a document the logged-in user may see. Without a
        /// successful registration it returns at once with an empty value and an error text.
        /// </summary>
        public StringResult GetKositReport(string sHEFT_ID)
        {
            if (!SuccessfullRegistered)
            {
                return new StringResult("", "Bitte melden Sie sich vorher an die Archive Klasse an.");
            }
            StringResult result = new StringResult();
            using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                myConnection.Open();

                // Counts the stacks that own the document through SYS_MAPPEN and belong to the
                // current user, mandant and Kanzlei. With positional ODBC parameters, the four
                // AddWithValue calls below must keep this ? order.
                OdbcCommand cmd = new OdbcCommand($@"SELECT COUNT(SYS_STAPEL.USER_ID) from SYS_DMS_HEFT
left join SYS_MAPPEN on SYS_MAPPEN.ID = SYS_DMS_HEFT.MAPPEN_ID
left join SYS_STAPEL on SYS_STAPEL.ID = SYS_MAPPEN.STAPEL_ID
where SYS_DMS_HEFT.ID = ? and SYS_STAPEL.USER_ID = ? and SYS_STAPEL.MANDNR=? and SYS_STAPEL.KANZLEI=? ", myConnection);
                cmd.Parameters.AddWithValue("", sHEFT_ID);
                cmd.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel);
                cmd.Parameters.AddWithValue("", _MandantenContext.Data.MandantNr);
                cmd.Parameters.AddWithValue("", _MandantenContext.Data.Kanzlei);

                // A NULL or DBNull result becomes 0. Only a count of exactly 1 continues. A
                // document in another user's stack gives 0, and so does a document with no folder,
                // so both get the "not found or no permission" error.
                long res = CDbFunctions.ConvertDBValueSafe<long>(cmd.ExecuteScalar(), 0);
                if ( res != 1)
                {
                    // Document not found.
                    return new StringResult("", "Das Dokument wurde nicht gefunden oder der Benutzer verfügt nicht über ausreichende Berechtigung!");
                }

                // The report is read on the same open connection, before the using block closes
                // it.
                result = KoSITValidationIndex.GetKoSITReport(sHEFT_ID, myConnection);
            }
            return result;
        }

        /// <summary>
        /// Builds a WorkflowManagerBase with a fresh CBaseSystemContext on every call, not this
        /// instance's context, so it needs no login on an instance.
        /// </summary>
        public static ApproveService.WorkflowStatistikInfos GetWorkflowStatistics(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            WorkflowManagerBase base_ = new WorkflowManagerBase(new CBaseSystemContext());

            return base_.GetWorkflowStatistics(nMandNr, nKanzlei, nBetriebNr);
        }

        /// <summary>
        /// THIS FUNCTION ChecK is the user a part of the workflow
        /// 
        /// If its true so can the user edit the worklofw document
        /// 
        /// This function ist a WAWI Only Function
        /// </summary>
        /// <param name="nMandNr">nMandNr</param>
        /// <param name="nKanzlei">nKanzlei</param>
        /// <param name="nBetriebNr">nBetriebNr</param>
        /// <returns>WorkflowStatistikInfosSimple</returns>
        public static ApproveService.WorkflowStatistikInfosSimple GetWorkflowStatisticsSimple(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            // Same fresh-context pattern as GetWorkflowStatistics, returning the simple variant.
            WorkflowManagerBase base_ = new WorkflowManagerBase(new CBaseSystemContext());

            return base_.GetWorkflowStatisticsSimple(nMandNr, nKanzlei, nBetriebNr);
        }

        public static JobStatistikInfos GetJobStatistics(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            // Pure pass-through to JobManager; no context of this instance is involved.
            return JobManager.GetJobStatistics(nMandNr, nKanzlei, nBetriebNr);
        }

        public static CBenStatistics GetStatisticsByUser(string sKuerzel, int nMandNr = -1, int nKanzlei = -1, int nBetriebNr = -1)
        {
            // The default value -1 for mandant, Kanzlei and Betrieb is passed on to
            // CUABenStatistics unchanged, with a fresh CBaseSystemContext.
            CUABenStatistics base_ = new CUABenStatistics(new CBaseSystemContext());
            return base_.GetStatistics(sKuerzel, nMandNr, nKanzlei, nBetriebNr);
        }

        /// <summary>
        /// THIS FUNCTION ChecK is the user a part of the Job System
        /// If its true so can the user edit the Job File
        /// 
        /// This function ist a WAWI Only Function
        /// </summary>
        /// <param name="nMandNr">nMandNr</param>
        /// <param name="nKanzlei">nKanzlei</param>
        /// <param name="nBetriebNr">nBetriebNr</param>
        /// <returns>JobStatistikInfosSimple</returns>
        public static JobStatistikInfosSimple GetJobStatisticsSimple(int nMandNr, int nKanzlei, int nBetriebNr)
        {
            return JobManager.GetJobStatisticsSimple(nMandNr, nKanzlei, nBetriebNr);
        }

        public static VorgangInfoBase[] GetVorgangStatistics(int nMandNr, int nKanzlei, int nBetriebNr )
        {
            return VorgangStatistics.GetVorgangStatistics(nMandNr, nKanzlei, nBetriebNr);
        }

        public void HideGetMyInvoice(bool state)
        {
            // Passing true sets DisableGetMyInvoice, so true hides the feature and false shows it
            // again.
            _SystemContext.Data.DisableGetMyInvoice = state;
        }

        public static MandantDocumentInfo GetDocumentStatistic(int nMandNr, int nKanzlei , int nBetriebNr)
        {
            // Always queries with the UMIDocsOfWork module, matching this class's LM_DocsOfWork
            // license model.
            return UAManagement.Fibu.Mandant.GetDocumentStatistic(nMandNr, nKanzlei, nBetriebNr, UAManagement.UniarchModulInternal.UMIDocsOfWork);
        }

        public static MandantDocumentInfo GetDocumentStatisticByUser(int nMandNr, int nKanzlei, int nBetriebNr , string sKuerzel)
        {
            // Same as GetDocumentStatistic, but narrowed to one user's Kuerzel.
            return UAManagement.Fibu.Mandant.GetDocumentStatisticByUser(nMandNr, nKanzlei, nBetriebNr, sKuerzel, UAManagement.UniarchModulInternal.UMIDocsOfWork);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt zurück ob die Lizenz für den Public Service gegeben wird
        /// </summary>
        public bool VALLERA
        {
            get { return _SystemContext.Data.VALLERA; }
            set
            {
                _SystemContext.Data.VALLERA = value;
                // Turning VALLERA on raises XMLExportVersion to at least 3. A higher version is kept,
                // and turning VALLERA off never lowers it.
                if (_SystemContext.Data.VALLERA)
                {
                    if (_SystemContext.Data.XMLExportVersion < 3)
                        _SystemContext.Data.XMLExportVersion = 3;
                }
            }
        }

        /// <summary>
        /// Gibt an, ob KoSIT-Warnungen als Fehler behandelt werden
        /// </summary>
        public bool KoSITWarningsAsError
        {
            get { return _SystemContext.Data.KoSITWarningsAsError; }
            set { _SystemContext.Data.KoSITWarningsAsError = value; }
        }

        /// <summary>
        /// Auto Kontenupdate
        /// </summary>
        public bool AutoKontenUpdate
        {
            get { return _AutoKontenUpdate; }
            set { _AutoKontenUpdate = value; }
        }


        /// <summary>
        /// Lizenzmodell
        /// </summary>
        public override LicenseModel LicModel
        {
            // Fixed value; unlike the VALLERA flag, it cannot be changed at run time.
            get { return LicenseModel.LM_DocsOfWork; }
        }

        /// <summary>
        /// Modul
        /// </summary>
        public override UniarchModul Modul
        {
            // UM_DOCAKT is also the module used for the document manager context and for the
            // SYSTEM stack in CreateUnboundDocFromArc.
            get { return UniarchModul.UM_DOCAKT; }
        }

        /// <summary>
        /// Gibt die externe Fibu-Schnittstelle zurück
        /// </summary>
        public IExternFibu ExternFibu
        {
            get { return _ExternFibu; }

            // Muss als Eigeschaft zur Verfügung gestellt werden um einen Vergleich der Referenzen zur Laufzeit zu ermöglichen
            set
            {
                // Five cases: null over null does nothing, and null over a set object detaches it
                // and clears the field. A first object is stored and registered only when
                // SuccessfullRegistered is true. A different object detaches the old one before
                // storing the new one. The same reference again does nothing.
                if (null == value)
                {
                    if (null != _ExternFibu)
                    {
                        UnregisterExternFibu();
                        // Cleared only after UnregisterExternFibu, because that method
                        // dereferences ExternFibu to remove its event handlers.
                        _ExternFibu = null;
                    }
                }
                else
                {
                    if (null == _ExternFibu)
                    {
                        _ExternFibu = value;
                        if (SuccessfullRegistered)
                            RegisterExternFibu();
                    }
                    else if (_ExternFibu != value)
                    {
                        // Must run before the assignment so the handlers come off the old object
                        // rather than the new one.
                        UnregisterExternFibu();
                        _ExternFibu = value;
                        if (SuccessfullRegistered)
                            RegisterExternFibu();
                    }
                }
            }
        }

        /// <summary>
        /// Setzen einer benutzerdefinierten Fibu-Schnittstelle
        /// </summary>
        /// <param name="custFibu"></param>
        public void SetExternFibu(ICustomFibu custFibu)
        {
            // A new wrapper is created on every call, so it never equals the current reference;
            // each call detaches the previous interface and registers the new one if logged in.
            ExternFibu = new CCustomConnect(_SystemContext, _UserContext, _MandantenContext, custFibu);
        }

        /// <summary>
        /// Setzt oder entfernt das WE_CHECKED-Flag am Dokument
        /// </summary>
        public BoolResult SetWE_Checked(string sHeftId, bool bValue)
        {
            // Starts as false; only a completed insert or update sets it to true.
            BoolResult result = new BoolResult() { Result = false };
            try
            {
                // An unknown ID makes the lookup return null, which leads to the exception below
                // and ends as Result false with an error.
                CCapUDDocument document = _StapelManager.GetDocumentFromID(sHeftId);
                if (document != null)
                {
                    using (OdbcConnection myConnection = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        myConnection.Open();
                        // An existence check only: the reader is closed right after the first
                        // Read, so the columns are never used.
                        using (OdbcCommand cmd = new OdbcCommand("select * from SYS_INDEX where HEFT_ID = ? and NAME = ?", myConnection))
                        {
                            bool bExists = false;
                            cmd.Parameters.AddWithValue("", sHeftId);
                            cmd.Parameters.AddWithValue("", "WE_CHECKED");
                            using (OdbcDataReader reader = cmd.ExecuteReader())
                            {
                                bExists = reader.Read();
                            }
                            // The same command object is reused for the write, so the select's
                            // parameters must be cleared first. Otherwise the positional ? markers
                            // would bind to the old values.
                            cmd.Parameters.Clear();
                            if (bExists)
                            {
                                // Parameter order here is WERT, HEFT_ID, NAME; the insert branch
                                // uses HEFT_ID, NAME, WERT. Each branch's AddWithValue order must
                                // follow its own SQL.
                                cmd.CommandText = "update SYS_INDEX set WERT = ? where HEFT_ID = ? and NAME = ?";
                                // true stores "OK"; false stores an empty string and keeps the row
                                // instead of deleting it. So clearing a flag that never existed
                                // inserts a row with WERT empty.
                                string sWert = bValue ? "OK" : "";
                                cmd.Parameters.AddWithValue("", sWert);
                                cmd.Parameters.AddWithValue("", sHeftId);
                                cmd.Parameters.AddWithValue("", "WE_CHECKED");
                            }
                            else
                            {
                                cmd.CommandText = "insert into SYS_INDEX (HEFT_ID, NAME, WERT) values ( ?, ?, ?)";
                                string sWert = bValue ? "OK" : "";
                                cmd.Parameters.AddWithValue("", sHeftId);
                                cmd.Parameters.AddWithValue("", "WE_CHECKED");
                                cmd.Parameters.AddWithValue("", sWert);
                            }
                            cmd.ExecuteNonQuery();
                            // Set right after ExecuteNonQuery, whatever row count it reports.
                            result.Result = true;
                        }
                    }
                    // Runs after the connection is closed. If this refresh or the mandatory-field
                    // check throws, the catch sets Result back to false even though the database
                    // already holds the new value.
                    _buWkController.UpdateWECheckState();
                    // Mandatory fields are checked again only when the mask supports cancelling
                    // and reports that it cannot cancel at the moment.
                    if (_InputMask is ICancebleInputMask && !(_InputMask as ICancebleInputMask).CanCancel())
                    {
                        document.PruefePflichtfelderUD();
                    }
                }
                else
                {
                    throw new Exception("Das Dokument existiert nicht.");
                }
            }
            catch (Exception ex)
            {
                result.Result = false;
                // The message carries the document ID, and the caught exception is kept as the
                // inner error.
                result.Error = new CManageError(string.Format("Setzen von dem WE_CHECKED-Flag beim Dokument(ID: {0}) schlug fehl.", sHeftId), ex);
            }
            return result;
        }

        /// <summary>
        /// Holt ein Dokument aus dem Archiv und analysiert es
        /// </summary>
        public static UnboundFolder AnalyzeDocFromArc(CMandantContext mandContext, string docUID)
        {
            // Errors from CreateUnboundDocFromArc propagate unchanged. When no document could be
            // built, the folder is returned without analysis.
            UnboundFolder folder = CreateUnboundDocFromArc(mandContext, docUID);
            if (folder.Document != null)
            {
                folder.Document.AnalyseUD(false, 0);
            }
            return folder;
        }

        /// <summary>
        /// Legt für ein Dokument aus dem Archiv eine Mappe im SYSTEM-Stapel an
        /// </summary>
        public static UnboundFolder CreateUnboundDocFromArc(CMandantContext mandContext, string docUID)
        {
            DirectoryInfo tempDir = null;
            CFolder folder = null;
            CStack stapel = null;
            CCapUDDocument document = null;
            try
            {
                // CreateDirectory returns the existing folder if ArcAnalyse is already there. The
                // finally block deletes it recursively on success and on failure, so nothing
                // fetched into it outlives this call.
                tempDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ArcAnalyse"));
                UDDocument udDocument = new Common.Archive(mandContext.Data.SystemContext, mandContext.Data.UserContext).GetAsUDDocument(docUID, tempDir.FullName);

                string sStapelId = string.Empty;
                using (OdbcConnection myConnection = new OdbcConnection(mandContext.Data.SystemContext.Data.DBContext.ConnStrUD))
                {
                    myConnection.Open();
                    // Takes the first stack with ART=2 in module UM_DOCAKT; if several rows match,
                    // only the first one read is used.
                    OdbcCommand cmd = new OdbcCommand(string.Format("SELECT ID FROM SYS_STAPEL WHERE ART=2 AND MODUL = {0}", (int)UniarchModul.UM_DOCAKT), myConnection);
                    using (OdbcDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            sStapelId = reader["ID"].ToString();
                        }
                    }
                }
                // With no such stack, this throws before any stack or folder object exists, so the
                // catch has nothing to delete and only the temp folder is removed.
                if (string.IsNullOrEmpty(sStapelId))
                {
                    throw new Exception("Konnte SYSTEM Stapel nicht finden.");
                }

                CStackManager stackManager = new CStackManager(mandContext.Data.SystemContext, mandContext.Data.UserContext, mandContext, UniarchModul.UM_DOCAKT);
                // The stack object is built in memory around the ID found in the database and
                // marked as SYSTEM type, so the new folder belongs to that stack.
                stapel = new CStack(sStapelId, "SYSTEM", "", UniarchModul.UM_DOCAKT, 200000, stackManager);
                stapel.StackType = StackTypes.SYSTEM;
                folder = new CFolder(null, "Archivanalyse", stapel.Guid, 1, stapel, UniarchModul.UM_DOCAKT) { FolderType = FolderTypes.NORMAL };
                stapel.AddFolder(folder, -1);
                // May return null; the null document is still wrapped in the UnboundFolder, which
                // is why AnalyzeDocFromArc checks it.
                document = folder.GetAsCCapUDDocumentExt(udDocument, "DocAnalyse", true, AdjustColorType.Auto, AdjustColorType.Monochrome, false);
                if (document != null)
                {
                    folder.AddDocument(document, -1);
                }
                return new UnboundFolder(document, folder, stapel);
            }
            catch (Exception)
            {
                // When a failure happens after the folder was added, the folder is removed from
                // the stack again. The bare throw rethrows the original exception with its stack
                // trace.
                if (stapel != null && folder != null)
                {
                    stapel.DeleteFolder(folder);
                }
                throw;
            }
            finally
            {
                if (tempDir != null)
                {
                    Directory.Delete(tempDir.FullName, true);
                }
            }
        }

        /// <summary>
        /// UNIDES Explorer für Dateiverwaltung
        /// </summary>
        public DocViewer UADocViewer
        {
            get { return _UADocViewer; }

            // Muss aus Kompatibilitätsgründen als Eigeschaft zur Verfügung gestellt werden.
            // Dabei wird per Referenzvergleich überprüft, ob die DMSInstance bereits gesetzt ist und entsprechend reagiert.
            set
            {
                // Follows the same five-case pattern as ExternFibu, except that
                // UnregisterHeftungsViewer itself clears the field in the null case.
                if (null == value)
                {
                    if (null != _UADocViewer)
                    {
                        UnregisterHeftungsViewer();
                    }
                }
                else
                {
                    if (null == _UADocViewer)
                    {
                        _UADocViewer = value;
                        if (SuccessfullRegistered)
                            RegisterHeftungsViewer();
                    }
                    else if (_UADocViewer != value)
                    {
                        UnregisterHeftungsViewer();
                        _UADocViewer = value;
                        if (SuccessfullRegistered)
                            RegisterHeftungsViewer();
                    }
                }

                // docViewer verbergen, wenn eins gesetzt ist.
                if (_UADocViewer != null)
                {
                    // Runs after every assignment that leaves a viewer in place, even when the
                    // same reference is set again, so a viewer is always hidden after being set.
                    _UADocViewer.Visible = false;
                }
            }
        }

        /// <summary>
        /// Setzen des ExternFibu-Objektes
        /// </summary>
        private void RegisterExternFibu()
        {
            if (ExternFibu != null)
            {
                if (ExternFibu.SettingsProvider != null)
                {
                    // Settings are loaded from the database first. The three import flags from the
                    // mandant context then overwrite the loaded values for Sachkonten, Debitoren
                    // and Kreditoren.
                    ExternFibu.SettingsProvider.LoadFromDB();
                    ExternFibu.SettingsProvider.Sachkonten = AutoSachkontenImport;
                    ExternFibu.SettingsProvider.Debitoren  = AutoDebitorenImport;
                    ExternFibu.SettingsProvider.Kreditoren = AutoKreditorenImport;
                }
                _StapelManager.ExternFibu = ExternFibu;
                // These subscriptions are removed again in UnregisterExternFibu; every += here
                // needs a matching -= there.
                ExternFibu.Konten.PersonenkontoAdded += new EventHandler<PersonenkontoChangedEventArgs>(Konten_PersonenkontoAdded);
                ExternFibu.Konten.PersonenkontoDeleted += new EventHandler<PersonenkontoChangedEventArgs>(Konten_PersonenkontoDeleted);
                ExternFibu.Konten.SachkontoAdded += new EventHandler<SachkontoChangedEventArgs>(Konten_SachkontoAdded);
                ExternFibu.Konten.SachkontoDeleted += new EventHandler<SachkontoChangedEventArgs>(Konten_SachkontoDeleted);

                // The current stack's booking period is passed on at once. Without a current stack
                // the Fibu gets a period only on the next SetBUPeriode call.
                CStack stapel = StapelManager.GetCurrentStack();
                if (stapel != null)
                {
                    ExternFibu.SetBuPeriode(_MandantenContext.Data.MandantNr, stapel.StrBuPeriode);
                }

                // The data UI gets the interface only when it is itself registered; the cast is
                // needed to reach SuccessfullRegistered on UVComponent.
                if (UADataUI != null && ((common_cs.UVComponent)UADataUI).SuccessfullRegistered == true)
                {
                    UADataUI.ExternFibu = _ExternFibu;
                }
            }
        }

        /// <summary>
        /// Entfernen des ExternFibu-Objektes
        /// </summary>
        private void UnregisterExternFibu()
        {
            // Unlike registration, the data UI is cleared here without checking whether it is
            // registered.
            _StapelManager.ExternFibu = null;
            if (UADataUI != null)
            {
                UADataUI.ExternFibu = null;
            }

            // Removing a handler through a new delegate instance works because delegates compare
            // equal when their target and method match.
            ExternFibu.Konten.PersonenkontoAdded -= new EventHandler<PersonenkontoChangedEventArgs>(Konten_PersonenkontoAdded);
            ExternFibu.Konten.PersonenkontoDeleted -= new EventHandler<PersonenkontoChangedEventArgs>(Konten_PersonenkontoDeleted);
            ExternFibu.Konten.SachkontoAdded -= new EventHandler<SachkontoChangedEventArgs>(Konten_SachkontoAdded);
            ExternFibu.Konten.SachkontoDeleted -= new EventHandler<SachkontoChangedEventArgs>(Konten_SachkontoDeleted);
        }

        /// <summary>
        /// Retransfer = true : Nach Migration wird versucht, bereits transferierte Rechnungen nochmals an die DATEV zu senden
        /// </summary>
        public bool AutoRetransfer
        {
            get { return _bAutoRetransfer; }
            set { _bAutoRetransfer = value; }
        }

        /// <summary>
        /// Gibt an, ob extern archiviert werden soll.
        /// </summary>
        public bool ArchiveExtern
        {
            get { return _SystemContext.Data.ArchiveExtern; }
            set { _SystemContext.Data.ArchiveExtern = value; }
        }

        /// <summary>
        /// Globaler Regelsatz für Publicservice
        /// </summary>
        public bool GlobalRuleBeleg1
        {
            get { return _SystemContext.Data.GlobalRuleBeleg1Active; }
            set { _SystemContext.Data.GlobalRuleBeleg1Active = value; }
        }

        /// <summary>
        /// Globaler Regelsatz für Publicservice
        /// </summary>
        public bool GlobalRuleBeleg2
        {
            get { return _SystemContext.Data.GlobalRuleBeleg2Active; }
            set { _SystemContext.Data.GlobalRuleBeleg2Active = value; }
        }

        /// <summary>
        /// Gibt an, ob intern archiviert werden soll.
        /// </summary>
        public bool ArchiveIntern
        {
            get { return _SystemContext.Data.ArchiveIntern; }
            set { _SystemContext.Data.ArchiveIntern = value; }
        }

        /// <summary>
        /// Archivpfad für DATEV-Export
        /// </summary>
        public string ExtDMSPath
        {
            // Stored on the shared DirectoryContext, so every component holding the same system
            // context sees the new path at once.
            get { return _SystemContext.Data.DirectoryContext.ExtDMSPath; }
            set { _SystemContext.Data.DirectoryContext.ExtDMSPath = value; }
        }

        /// <summary>
        /// AutoMandantimport
        /// </summary>
        public bool AutoMandantImport
        {
            // The getter returns only the in-memory field; the setter also writes the value to the
            // SYSPARA table every time it is called.
            get { return _bAutoMandantImport; }
            set
            {
                _bAutoMandantImport = value;

                // UD-Mandantimport
                DsPgmIni.SYSPARA_DataTable dtPara = new DsPgmIni.SYSPARA_DataTable();
                // The whole SYSPARA table is loaded through a new ODBC connection; the table
                // adapter opens and closes the connection itself around Fill and Update.
                DsPgmIniTableAdapters.SYSPARA_TableAdapter taPara = new DsPgmIniTableAdapters.SYSPARA_TableAdapter();
                OdbcConnection conDB = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
                taPara.Connection = conDB;
                taPara.Fill(dtPara);

                // Stores 1 for on and 0 for off in the SYSPARA row named UD_MandantImport; the row
                // is added only when there is none yet.
                DsPgmIni.SYSPARA_Row[] rowsPara = dtPara.Select("Name='UD_MandantImport'") as DsPgmIni.SYSPARA_Row[];
                DsPgmIni.SYSPARA_Row rowPara = rowsPara.Length > 0 ? rowsPara[0] : dtPara.NewSYSPARA_Row();
                rowPara.NAME = "UD_MandantImport";
                rowPara.INT_WERT = _bAutoMandantImport ? 1 : 0;
                if (rowsPara.Length == 0) dtPara.AddSYSPARA_Row(rowPara);

                // Update writes only the rows that were changed or added, here at most the
                // UD_MandantImport row.
                taPara.Update(dtPara);
            }
        }

        /// <summary>
        /// Gibt an, ob Sachkonten importiert werden sollen
        /// </summary>
        public bool AutoSachkontenImport
        {
            // RegisterExternFibu copies the Sachkonten, Kreditoren and Debitoren flags into the
            // Fibu settings when it registers the interface. The Kostenstellen flag is not copied
            // there.
            get { return _MandantenContext.Data.AutoKontenImportSachkonten; }
            set { _MandantenContext.Data.AutoKontenImportSachkonten = value; }
        }

        /// <summary>
        /// Gibt an, ob Kreditoren importiert werden sollen
        /// </summary>
        public bool AutoKreditorenImport
        {
            get { return _MandantenContext.Data.AutoKontenImportKreditoren; }
            set { _MandantenContext.Data.AutoKontenImportKreditoren = value; }
        }

        /// <summary>
        /// Gibt an, ob Kostenstellen importiert werden sollen
        /// </summary>
        public bool AutoKostenstellenImport
        {
            get { return _MandantenContext.Data.AutoKostenstellenImport; }
            set { _MandantenContext.Data.AutoKostenstellenImport = value; }
        }

        /// <summary>
        /// Gibt an, ob Debitoren importiert werden sollen
        /// </summary>
        public bool AutoDebitorenImport
        {
            get { return _MandantenContext.Data.AutoKontenImportDebitoren; }
            set { _MandantenContext.Data.AutoKontenImportDebitoren = value; }
        }

        #endregion
        /// <summary>
        /// Archivierung (Archivbutton und Hotkey f. Archivierung)
        /// </summary>
        public void Archive()
        {
            // Without a current stack there is nothing to archive and the call returns silently.
            CStack oStapel = StapelManager.GetCurrentStack();

            if (oStapel == null)
                return;

            // Prüfung auf Dirty
            if (_InputMask != null && _InputMask is IUDInputMaskExt)
            {
                if (!(_InputMask as IUDInputMaskExt).DirtyFlag)
                {
                    oStapel.Archivieren();
                    return;
                }
                else
                {
                    // No is the default button, so pressing Enter on the warning cancels
                    // archiving; only Yes archives the unsaved state.
                    if (MessageBox.Show("Es befinden sich nicht gespeicherte Daten in der Erfassung.\n\nSoll der Vorgang fortgesetzt werden?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        oStapel.Archivieren();
                        return;
                    }
                }
            }
            else
            {
                oStapel.Archivieren();
            }
        }


        #region zoom tool for DocViewer

        /// <summary>
        /// Deactivates the mouse wheel zoom function of the docViewer tool
        /// </summary>
        public void DisableToolZoomMouseWheel()
        {
            // Silently does nothing while no annotation viewer is set; the same holds for
            // EnableToolZoomMouseWheel.
            if (_UAAnnDocViewer != null)
            {
                _UAAnnDocViewer.Viewer.DisableZoomOnMouseWheel();
            }
        }

        /// <summary>
        /// Activates the mouse wheel zoom function of the docViewer tool
        /// </summary>
        public void EnableToolZoomMouseWheel()
        {
            if (_UAAnnDocViewer != null)
            {
                _UAAnnDocViewer.Viewer.ToolMouseWhellZoom();
            }
        }

        #endregion


        /// <summary>
        /// Liefert den DocManager des BDMs
        /// </summary>
        public UADocManager UADocManager
        {
            get { return _UADocManager; }
            set
            {
                // Same five-case pattern as ExternFibu. When switching to another manager,
                // UnregisterDocManager saves the old manager's navigation view settings first.
                if (null == value)
                {
                    if (null != _UADocManager)
                    {
                        UnregisterDocManager();
                    }
                }
                else
                {
                    if (null == _UADocManager)
                    {
                        _UADocManager = value;
                        if (SuccessfullRegistered)
                            RegisterDocManager();
                    }
                    else if (_UADocManager != value)
                    {
                        UnregisterDocManager();
                        _UADocManager = value;
                        if (SuccessfullRegistered)
                            RegisterDocManager();
                    }
                }
            }
        }

        /// <summary>
        /// initialisiert den DocManager
        /// </summary>
        private void RegisterDocManager()
        {
            // The stack manager is handed over on every registration. Context and handlers are set
            // up only for a manager that is not registered yet, so a manager that is already
            // registered gets no handlers from this instance.
            _UADocManager.StapelManager = _StapelManager;
            if (!_UADocManager.SuccessfullRegistered)
            {
                _UADocManager.SetContext(UniarchModul.UM_DOCAKT, _SystemContext, _UserContext,
                _MandantenContext);
                _UADocManager.ContextMenuAction += new EventHandler<CContextMenuEventArgs>(_UADocManager_ContextMenuAction);
                _UADocManager.DocumentsSelected += UDInstance_DocumentsSelected;
                _UADocManager.BeforeDocProcessing += _UADocManager_BeforeDocProcessing;
                // While progress is shown, the doc manager is enabled and disabled along with the
                // other registered controls.
                _SystemContext.Resources.ProgressInfo.AddEnableDisableCtrl(_UADocManager);
            }
        }

        /// <summary>
        /// Zeigt die BeforeDocProcessing Aktion vom UADocManager an.
        /// </summary>
        void _UADocManager_BeforeDocProcessing(object sender, CBeforeDocProcessingEventArgs e)
        {
            // Forwards the event to On_UADocManager_BeforeDocProcessing, passing sender and
            // arguments unchanged.
            On_UADocManager_BeforeDocProcessing(sender, e);
        }

        private void UDInstance_DocumentsSelected(object sender, DocumentsSelectedEventArgs e)
        {
            // The selection is copied into both journals, each only if it implements
            // IDocumentIDsSelectable; false is passed through unchanged as the third argument.
            if (_UDJournal != null && _UDJournal is IDocumentIDsSelectable)
            {
                (_UDJournal as IDocumentIDsSelectable).MarkDocumentsAsSelected(sender, e.SelectedDocUID, false);
            }
            if (_UDSepaJournal != null && _UDSepaJournal is IDocumentIDsSelectable)
            {
                (_UDSepaJournal as IDocumentIDsSelectable).MarkDocumentsAsSelected(sender, e.SelectedDocUID, false);
            }
        }

        /// <summary>
        /// Event für ContextMenu-Aufrufe
        /// </summary>
        void _UADocManager_ContextMenuAction(object sender, CContextMenuEventArgs e)
        {
            // Only page-level actions are handled. The menu entry is identified by the sender's
            // text, so renaming "Aufrichten" (deskew) or "Bild speichern" (save image) in the menu
            // stops the matching case from running. Other entries are ignored.
            if (e.ContainerType == UAContainerType.Page)
            {
                switch (sender.ToString())
                {
                    case "Aufrichten":
                        if (_UAAnnDocViewer != null)
                        {
                            _UAAnnDocViewer.Viewer.Deskew();
                        }
                        break;
                    case "Bild speichern":
                        if (_UAAnnDocViewer != null)
                        {
                            _UAAnnDocViewer.SaveCurrentFile();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// entfernt den DocManager
        /// </summary>
        private void UnregisterDocManager()
        {
            if (_UADocManager != null)
            {
                // The view settings are saved first, while the manager is still fully attached;
                // then the handlers come off and the stack manager reference is dropped.
                _UADocManager.SaveNaviViewSettings();
                _UADocManager.ContextMenuAction -= new EventHandler<CContextMenuEventArgs>(_UADocManager_ContextMenuAction);
                _UADocManager.DocumentsSelected -= UDInstance_DocumentsSelected;
                _UADocManager.BeforeDocProcessing -= _UADocManager_BeforeDocProcessing;
                _UADocManager.StapelManager = null;
                _UADocManager = null;
            }
        }

        /// <summary>
        /// Setzen des _UADocViewer
        /// </summary>
        private void RegisterHeftungsViewer()
        {
            // Does nothing for a missing viewer or one that is already registered.
            if (_UADocViewer != null && !_UADocViewer.SuccessfullRegistered)
            {
                // if the user Context is not defined, a new one should be defined
                if (_ViewUserContext == null)
                {
                    // erzeuge den ViewUserContext
                    _ViewUserContext = new CUserContext();
                    // The view user context is built once, from the logged-in user's Kuerzel and
                    // password and the LM_DocsOfWork license. If building fails, the method
                    // returns and the viewer gets no context.
                    if (_ViewUserContext.Build(_SystemContext, _InternHerstellerID, _UserContext.Data.StrKuerzel, _UserContext.Data.StrPasswd, LicenseModel.LM_DocsOfWork) != CUserContext.Result.SUCCESSFUL)
                        return;
                }

                // The viewer runs as module UM_HEFTUNGSVIEWER with the separate view user context,
                // not with _UserContext.
                _UADocViewer.SetContext(UniarchModul.UM_HEFTUNGSVIEWER, _SystemContext, _ViewUserContext);
            }
        }
        /// <summary>
        /// Entfernen des _UADocViewers
        /// </summary>
        private void UnregisterHeftungsViewer()
        {
            // Only drops the reference; no handlers or context are removed from the viewer object.
            _UADocViewer = null;
        }

        /// <summary>
        /// Aufbau LoginExt mit PlainText Password
        /// </summary>
        /// <remarks>Dokumentation und Schnittstellen überarbeitet zum SP2</remarks>
        public override CUserContext.Result LoginAsExtUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, int mandantNr, int kanzleiNr, string mandantBeschr, bool bUsrIsMandant, int maxKontoLenght = -1)
        {
            // Forwards every argument to the base implementation unchanged.
            return base.LoginAsExtUserPlainText(herstellerID, extUserName, extPlainTextPasswd, mandantNr, kanzleiNr, mandantBeschr, bUsrIsMandant, maxKontoLenght);
        }

        public override CUserContext.Result LoginAsExtUserPlainText(string herstellerID, string extUserName, string extPlainTextPasswd, int mandantNr, int kanzleiNr, string mandantBeschr, int maxKontoLenght = -1)
        {
            // This overload has no bUsrIsMandant parameter and always passes false for it.
            return base.LoginAsExtUserPlainText(herstellerID, extUserName, extPlainTextPasswd, mandantNr, kanzleiNr, mandantBeschr, false, maxKontoLenght);
        }

        /// <summary>
        /// (re)startet den Kontoabgleich
        /// </summary>
        private void StartKontoabgleich()
        {
            // Kein eigener Thread, da OleDB nicht auf mehrere Threads ausgelegt ist
            UpdateDB();
        }

        /// <summary>
        /// Enable/Disable Rechnungsprüfung flag
        /// </summary>
        /// <param name="bValue"></param>
        /// <returns></returns>
        public bool EnableRechnungsPruefung(bool bValue)
        {
            // Sets the RP_Analyse flag on the user context; the method always returns true.
            this._UserContext.Data.RP_Analyse = bValue;
            return true;
        }

        /// <summary>
        /// Setzen der Datenfelder der Instanz
        /// </summary>
        /// <param name="strTab"></param>
        /// <param name="strSubTab"></param>
        /// <returns></returns>
        public bool SetVerwaltungTabAktiv(string strTab, string strSubTab)
        {
            // Delegates to the data UI field, whose own result tells whether the tab could be
            // activated.
            return _UADataUI.TrySetVerwaltungTabAktiv(strTab, strSubTab);
        }

        /// <summary>
        /// Setzen des Bearbeitungszeitraums
        /// </summary>
        public override void SetBUPeriode(string strBUPeriode)
        {
            // The base class always receives the string as passed in; the normalization below
            // changes only the value sent to ExternFibu.
            base.SetBUPeriode(strBUPeriode);

            if ( this._SystemContext.Data.Fibu == FIBU.FIBU_AT && _MandantenContext.Data.MandantNr > 0 ) {                                
                // For Austrian Fibu with a real mandant, a period such as "Jan 24" (three word
                // characters, a space, two digits) is first converted by
                // CHelpers.ConvertBUPeriode.
                if (Regex.IsMatch(strBUPeriode, "\\w\\w\\w \\d{2}")) {
                    strBUPeriode = CHelpers.ConvertBUPeriode(strBUPeriode);
                }
                // Workaround fehlende fuehrende 0 im Monat
                if (strBUPeriode.Length == 5) {
                    // A month without a leading zero, such as "12024", becomes "012024", the same
                    // MMYYYY shape the int overload produces.
                    strBUPeriode = "0" + strBUPeriode;
                }                
            }           

            if (ExternFibu != null)
                ExternFibu.SetBuPeriode(_MandantenContext.Data.MandantNr, strBUPeriode);
        }

        /// <summary>
        /// Setzen des Bearbeitungszeitraums
        /// </summary>
        public override void SetBUPeriode(int month, int year)
        {
            base.SetBUPeriode(month, year);
            if (ExternFibu != null)
                ExternFibu.SetBuPeriode(_MandantenContext.Data.MandantNr, String.Format("{0:00}{1:0000}", month, year));
        }
    }
}
