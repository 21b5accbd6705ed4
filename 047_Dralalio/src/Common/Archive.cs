/*
 * Part of the Archive class that exposes archive operations to callers, and that declares entry
 * points into a native library for handle-based collections and page retrieval. Every public
 * operation except the delegating import wrapper and the exporters first checks
 * SuccessfullRegistered and returns a neutral value when registration failed. Imports and exports
 * build a CUDD2 worker over a per-user temporary directory and delete that directory in a finally
 * block, appending any cleanup error to the outgoing message. The send methods retrieve a document
 * into DEF_TMP\ARCVIEW\Send_<id>, collect files from its _ocrin folder and optionally an HTML
 * rendering of the index fields, and hand them to common_cs.Email.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using common_cs;
using Ionic.Zip;
using Dralalio.Context;
using Dralalio.UACommon;
using UAManagement;
using System.Runtime.InteropServices;
using System.Text;
using StreamWriter = System.IO.StreamWriter;
using System.Data.Odbc;
using System.ComponentModel;
using Dralalio.UACommonUD;
using Helpers = UAManagement.Helpers;
using ArcExportUDD2 = Dralalio.UACommonUD.ArcExportUDD2;

namespace Dralalio.Common
{
    public partial class Archive : CapContext, UACommon.SDKArchiveClient
    {
        #region DLLImport
        /// <summary>
        /// The signatures describe a handle lifecycle: arcCreateHeftung2 returns a handle as a
        /// long, which arcAddPage, arcAddFieldInfo, arcArchiviere(Mandant), arcToPDF and
        /// arcReleaseHeftung then take as their first argument.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        static extern long arcCreateHeftung2(string szARO, string sHeftName);
        [DllImport("commonVALLERA.dll")]
        static extern int arcAddPage(long handleHeftung, string szDokPath,
            string szTxtPath, string szThmbPath, string szAnnoPath);
        [DllImport("commonVALLERA.dll")]
        static extern int arcAddFieldInfo(long handleHeftung, string szFieldName, string szFieldValue);
        [DllImport("commonVALLERA.dll")]
        static extern int arcArchiviere(long handleHeftung, string docUID, string parentUID, StringBuilder szNewDocUID, string
szUser, bool bShowError = true);

        /// <summary>
        /// Same parameters as arcArchiviere, except that the trailing bool is replaced by an int
        /// mandant number.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        static extern int arcArchiviereMandant(long handleHeftung, string docUID, string parentUID, StringBuilder szNewDocUID, string
szUser, int nMandnr);

        [DllImport("commonVALLERA.dll")]
        static extern int arcReleaseHeftung(long handleHeftung);

        /// <summary>
        /// Takes a document UID, a page number and five output paths; the two Silent variants below
        /// add an int flag as the last argument.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        static extern int v0HoleDok(string szUID, int nSeite, string szDokPath, string szTxtPath, string szThmbPath,
            string szAnnoPath, string szIdxPath);

        [DllImport("commonVALLERA.dll")]
        static extern int v0HoleDokSilent(string szUID, int nSeite, string szDokPath, string szTxtPath, string szThmbPath,
            string szAnnoPath, string szIdxPath, int bSilence);

        [DllImport("commonVALLERA.dll")]
        static extern int v0HoleDokSilentOnce(string szUID, int nSeite, string szDokPath, string szTxtPath, string szThmbPath,
            string szAnnoPath, string szIdxPath, int bSilence);

        [DllImport("commonVALLERA.dll")]
        static extern long arcCreateIndexZero(string szARO, string szIdxFileName);

        /// <summary>
        /// Win32 profile API that writes a key/value into the named section of an INI-style file.
        /// </summary>
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("commonVALLERA.dll")]
        static extern int zipAllDirs(string strZipPath, string strDirs2zip);

        [DllImport("commonVALLERA.dll")]
        static extern bool arcToPDF(long handleHeftung);

        [DllImport("commonVALLERA.dll")]
        static extern int IFLearn(string szUID, int nMandnr, Int64 nKontoNr, int nFibu, int nKanzlei, int nBetriebsNr, int nArt);

        [DllImport("commonVALLERA.dll")]
        static extern int IFLearnExt(string szUnidesIni, string szUID, int nMandnr, Int64 nKontoNr, int nFibu, int nArt, int nKanzlei, int nBetriebsNr);


        /// <summary>
        /// Takes the same five path arguments as the retrieval functions above, without UID or
        /// page.
        /// </summary>
        [DllImport("commonVALLERA.dll")]
        static extern int v0GetMaxOutputPathLen(string szDokPath, string szTxtPath, string szThmbPath,
            string szAnnoPath, string szIdxPath);
        #endregion

        #region Member Variables

        private OdbcConnection conn = null;
        private bool _CanStartUnides = false;
        private bool _CanStartUnicapture = false;
        private bool _CanStartUniView = false;
        private bool _CanStartArchivManager = false;
        private bool _CanStartBenutzerManager = false;
        private bool _CanExport = false;
        private bool _CanPrint = false;
        private bool _CanEdit = false;
        private bool _bCanDmsExport = false;
        private bool _bCanSendAsEMail = false;
        private bool _bCanStartWebUnides = false;
        private bool _bCanStartWebUniView = false;
        private bool _bCanStartWebVerwaltung = false;
        private bool _bCanStartWebWorkflow = false;
        private bool m_bExpMandChecked = false;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// All three constructors register the same module, UniarchModul.Archive, and the same four
        /// license models with the base class; they differ only in which contexts are supplied.
        /// </summary>
        public Archive(CSystemContext systemContext, CUserContext userContext, CMandantContext mandantContext)
            : base(UniarchModul.Archive, new List<LicenseModel>() { LicenseModel.Professional, LicenseModel.Enterprise, LicenseModel.Business, LicenseModel.Standard },
                systemContext, userContext, mandantContext)
        {
        }

        public Archive(CSystemContext systemContext, CUserContext userContext) : base(UniarchModul.Archive, new List<LicenseModel>() { LicenseModel.Professional, LicenseModel.Enterprise, LicenseModel.Business, LicenseModel.Standard },
                systemContext, userContext)
        {
        }

        /// <summary>
        /// The system context is not passed separately here; it is taken from
        /// userContext.Data.SystemContext.
        /// </summary>
        public Archive(CUserContext userContext)
            : base(UniarchModul.Archive, new List<LicenseModel>() { LicenseModel.Professional, LicenseModel.Enterprise, LicenseModel.Business, LicenseModel.Standard },
                userContext.Data.SystemContext, userContext)
        {
        }

        #endregion

        #region Neue Implementierungen

        /// <summary>
        /// Returns an error StringResult with an empty value when not registered, or when the
        /// rights check below does not find exactly one readable row; otherwise the report comes
        /// from KoSITValidationIndex on the same connection.
        /// </summary>
        public StringResult GetKositReport(string sUID_THIS)
        {
            if (!SuccessfullRegistered)
            {
                return new StringResult("", "Bitte melden Sie sich vorher an die Archive Klasse an.");
            }

            StringResult result = new StringResult();
            // A local connection is opened for this call and disposed by the using block, so the
            // report lookup must finish inside it.
            using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                string strQuery = string.Format(
                    $"SELECT COUNT(*) FROM SYS_SUCHTAB INNER JOIN V_BENUTZERRECHTE ON (SYS_SUCHTAB.ARO=V_BENUTZERRECHTE.ARO) WHERE LESEN='J' AND KUERZEL=? and UID_THIS = ?");
                OdbcCommand odbcQuery = new OdbcCommand(strQuery, conn);
                // ODBC binds ? markers by position, not name, so the user's Kuerzel must be added
                // first and the UID second to match the query text.
                odbcQuery.Parameters.AddWithValue("", _UserContext.Data.StrKuerzel);
                odbcQuery.Parameters.AddWithValue("", sUID_THIS);

                // Only a count of exactly 1 passes: 0 means the UID does not exist or the user
                // lacks LESEN='J' on its ARO, and any other count is rejected with the same
                // message.
                if (Helpers.CDbFunctions.ConvertDBValueSafe(odbcQuery.ExecuteScalar(), 0L, false) != 1L)
                    return new StringResult("", "Das Dokument wurde nicht gefunden oder der Benutzer verfügt nicht über ausreichende Berechtigung!");

                result = KoSITValidationIndex.GetKoSITReportFromArc(sUID_THIS, conn);
            }

            return result;
        }
        #endregion Neue Implementierungen

        #region Methoden

        /// <summary>
        /// Returns DATEINAME of every ART=0 row for the given HEFT_ID, sorted by SEITE ascending,
        /// so array index 0 is the lowest page; an empty array comes back when nothing matches. The
        /// caller supplies and keeps ownership of an already open connection.
        /// </summary>
        internal static string[] GetBinaryDocFileNames(string uidHeft, OdbcConnection conn)
        {
            List<string> dateINames = new List<string>();

            OdbcCommand preheftungsCommand = new OdbcCommand("select DATEINAME from SYS_DOKUMENTE where HEFT_ID=? and ART=0 order by SEITE asc", conn);
            preheftungsCommand.Parameters.AddWithValue("", uidHeft);
            OdbcDataReader tmpReader = preheftungsCommand.ExecuteReader();
            while (tmpReader.Read())
            {
                dateINames.Add(tmpReader["DATEINAME"].ToString());
            }
            return dateINames.ToArray();
        }

        /// <returns>Die Anzahl der Belege, die in das Archiv aufgenommen wurden. Bei amwandlungsfehler oder einem nicht zu importierdenen Dokument kaann es weniger sein als die
        /// im Datensatz vermerkte "anzahl"</returns>
        public int ImportExchangeFileInUa(string sImpFieleName, out string sMessage)
        {
            // The out parameter is assigned before the early return so an unregistered call yields
            // 0 and an empty message.
            sMessage = "";

            if (!SuccessfullRegistered) return 0;

            int nImportedCounter = 0;
            var mandObj = CMandantContext.GetDefaultMandantObject(_SystemContext, _UserContext);

            // The importer works inside this per-user temp directory; the finally block below
            // removes it whether the import succeeds, fails or throws.
            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            CUDD2 uddImporter = new CUDD2(_SystemContext, _UserContext, mandObj, uidTempDir, null, true, UniarchModul.Archive);
            try
            {
                string sMsg = "";
                // The format is chosen by extension, compared case-insensitively via ToUpper:
                // "x.udd3" gives ".UDD3" and goes to UDD3, while any other extension, or none,
                // goes to the UDD2 importer.
                if (System.IO.Path.GetExtension(sImpFieleName).ToUpper() == ".UDD3")
                {
                    nImportedCounter = uddImporter.ImportUDD3_UA(sImpFieleName, out sMsg);
                }
                else
                {
                    nImportedCounter = uddImporter.ImportUDD2_UA(sImpFieleName, out sMsg);
                }

                // A positive count keeps the importer's message as is; zero or less prefixes it
                // with the failure text.
                if (nImportedCounter > 0)
                    sMessage = sMsg;
                else
                {
                    sMessage = string.Format("Der Import ist fehlgeschlagen!\n\n{0}\n",
                        sMsg);
                }
            }
            catch (Exception ex)
            {
                // On an exception the count stays at its last value, 0 if the importer threw, and
                // the exception text is appended to the message.
                sMessage += string.Format("\n{0}\n", ex.Message);
            }
            finally
            {
                if (Directory.Exists(uidTempDir))
                {
                    try
                    {
                        Directory.Delete(uidTempDir, true);
                    }
                    catch (Exception ex)
                    {
                        // A failure to delete the temp directory only extends the message; it does
                        // not change the returned count.
                        sMessage += string.Format("\n{0}\n", ex.Message);
                    }
                }
            }

            return nImportedCounter;
        }

        /// <summary>
        /// Unlike ImportExchangeFileInUa, this variant reads the Vorlauf from the file first, lets
        /// the user confirm it when dialogs are enabled, and selects the importer from
        /// vorlauf.UDD_Type instead of the file extension.
        /// </summary>
        public int ImportExchangeFileInUa2(string sImpFieleName, out string sMessage)
        {
            sMessage = "";

            if (!SuccessfullRegistered) return 0;

            int nImportedCounter = 0;
            var mandObj = CMandantContext.GetDefaultMandantObject(_SystemContext, _UserContext);

            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            CUDD2 uddImporter = new CUDD2(_SystemContext, _UserContext, mandObj, uidTempDir, null, true, UniarchModul.Archive);
            try
            {
                //Hole den Vorlauf aus der sImpFieleName
                var sArcIndexIDs = new Dictionary<string, string>();
                sMessage = "";
                string sMsgLocal = "";

                // hier den Vorlauf holen
                CUDD2.UDD_Vorlauf vorlauf = new CUDD2.UDD_Vorlauf();
                // GetUDDVorlauf fills vorlauf and may use the temp directory, so it runs after the
                // directory path is obtained; a failed result stops the import before anything is
                // archived.
                BoolResult tmpVL = uddImporter.GetUDDVorlauf(sImpFieleName, out vorlauf, uidTempDir);
                if (!BoolResult.ToBool(tmpVL))
                {
                    var sMsgUDDVL = $"Fehler beim Initialisieren vom Import-Vorlauf aus der Datei: {sImpFieleName}.";
                    // The importer's own error text is appended on a new line only when an error
                    // object with a non-empty message exists; otherwise just the file-based
                    // message is returned.
                    if (tmpVL.Error != null && !string.IsNullOrEmpty(tmpVL.Error.ErrorMsg))
                    {
                        sMessage = sMsgUDDVL + System.Environment.NewLine + tmpVL.Error.ErrorMsg;
                    }
                    else
                        sMessage = sMsgUDDVL;
                    // Returning inside try still runs the finally block, so the temp directory is
                    // removed on this path too.
                    return 0;
                }
                // The confirmation dialog appears only when dialog resources are enabled; Cancel
                // returns 0 with an abort message and nothing is imported.
                if (_SystemContext.Resources.UseDialogResources)
                {
                    var dlgVL = new DlgUddImportVorlauf(base.SystemContext.Data.GetBaseSystemContext(), vorlauf, _UserContext.Data.StrKuerzel, _UserContext.Data.StrUserName);
                    var rlDlg = dlgVL.ShowDialog();
                    if (rlDlg == System.Windows.Forms.DialogResult.Cancel)
                    {
                        sMessage = "Der Vorgang wurde abgebrochen.";
                        return 0;
                    }
                }

                // The handler writes nImportedCounter and sMsgLocal through the closure, which is
                // how the result reaches the code after it; an NO_UDDType or unknown type leaves
                // the counter at 0 and so produces the failure message.
                var doWord = new DoWorkEventHandler((sender, e) =>
                {
                    switch (vorlauf.UDD_Type)
                    {
                        case CUDD2.UDDType.NO_UDDType:
                            break;
                        case CUDD2.UDDType.UDD2:
                            nImportedCounter = uddImporter.ImportUDD2_UA_VL(vorlauf, false, sender as BackgroundWorker, e, sArcIndexIDs, ref sMsgLocal);
                            break;
                        case CUDD2.UDDType.UDD3:
                            nImportedCounter = uddImporter.ImportUDD3_UA_VL(vorlauf, false, sender as BackgroundWorker, e, sArcIndexIDs, ref sMsgLocal);
                            break;
                        default:
                            break;
                    }
                });
                // With dialogs, the work goes through the busy indicator; without them, the
                // handler runs synchronously with a null sender, so the importer receives a null
                // BackgroundWorker and a null event argument.
                if (_SystemContext.Resources.UseDialogResources)
                    BusyIndicator.ShowDlgFuzzyWait(doWord, 250);
                else
                    doWord.Invoke(null, null);

                sMessage = sMsgLocal;

                // Same rule as the other import: a positive count keeps the importer's text, and
                // zero wraps it in the failure message.
                if (nImportedCounter > 0)
                    sMessage = sMsgLocal;
                else
                {
                    sMessage = string.Format("Der Import ist fehlgeschlagen!\n\n{0}\n",
                        sMsgLocal);
                }
            }
            catch (Exception ex)
            {
                sMessage += string.Format("\n{0}\n", ex.Message);
            }
            finally
            {
                if (Directory.Exists(uidTempDir))
                {
                    try
                    {
                        Directory.Delete(uidTempDir, true);
                    }
                    catch (Exception ex)
                    {
                        sMessage += string.Format("\n{0}\n", ex.Message);
                    }
                }
            }

            return nImportedCounter;
        }

        /// <summary>
        /// Delegates to the static CUDD2 routine with false as the final argument; it does not
        /// check SuccessfullRegistered here and does not create its own temp directory.
        /// </summary>
        public int ImportExchangeFileInUa_Ext(string sImpFieleName, out string sMessage, out Dictionary<string, string> resArchivIDs)
        {
            return CUDD2.ImportExchangeFileInUa_Ext(_SystemContext, _UserContext, sImpFieleName, out sMessage, out  resArchivIDs, false);
        }


        /// <summary>
        /// Exportiert mehrere Dokument, die sArrUADocIds aus den UA-Dokumenten in das gewünschte UniDes-Format
        /// im Ziel sOutputDir.
        /// </summary>
        /// <param name="sOutputDir">(Phasisch) existierender Ordner</param>
        public int CreateExchangeFilesFromUA(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted)
            => CreateExchangeFilesFromUA(sArrUADocIds, sOutputDir, out sMessage, bCheckMarkAsDeleted, null);

        /// <summary>
        /// The exporter is created without a mandant object; when map2MandNr has a value, a mapping
        /// to that MandantNr is set before exporting, and null skips the mapping, as the shorter
        /// overload does.
        /// </summary>
        public int CreateExchangeFilesFromUA(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted, int? map2MandNr)
        {
            sMessage = "";
            string sMsg = "";
            int nRetCode = 0;
            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            CUDD2 uddExporter = new CUDD2(_SystemContext, _UserContext, null, uidTempDir, null, false, UniarchModul.Archive);
            if (map2MandNr.HasValue)
            {
                uddExporter.SetMapping2Mandant(
                    new ArcExportUDD2.Mapped2MandantKeys() { MandantNr = map2MandNr.Value }
                );
            }
            try
            {
             
                // A positive return is taken as success; zero or a negative value turns the
                // exporter's message into a failure message.
                nRetCode = uddExporter.ExpDocumentsUA(sArrUADocIds, sOutputDir, out sMsg, bCheckMarkAsDeleted, false);

                if (nRetCode > 0)
                    sMessage = sMsg;
                else
                {
                    sMessage = string.Format("Export ist fehlgeschlagen!\n\n{0}",
                        sMsg);
                }
            }
            catch (Exception ex)
            {
                // If ExpDocumentsUA throws, nRetCode stays 0 and only the exception text, with a
                // blank-line prefix, is in the message.
                sMessage += string.Format("\n\n{0}",
                    ex.Message);
            }
            finally
            {
                if (Directory.Exists(uidTempDir))
                {
                    try
                    {
                        Directory.Delete(uidTempDir, true);
                    }
                    catch (Exception ex)
                    {
                        sMessage += string.Format("\n\n{0}",
                            ex.Message);
                    }
                }
            }
            return nRetCode;
        }
        

        /// <summary>
        /// Gibt die in das System neu vergebenen DokumentIDs mit der dazugehörigen alten ID zurück
        /// </summary>
        public int CreateExchangeFilesFromUA_Ext(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted, out Dictionary<string,string> resArchivIds)
            => CreateExchangeFilesFromUA_Ext(sArrUADocIds, sOutputDir, out sMessage, bCheckMarkAsDeleted, out resArchivIds,  null);

        /// <summary>
        /// Same flow as CreateExchangeFilesFromUA, but the exporter also reports the new archive
        /// IDs keyed by old ID, as the summary states.
        /// </summary>
        public int CreateExchangeFilesFromUA_Ext(string[] sArrUADocIds, string sOutputDir, out string sMessage, bool bCheckMarkAsDeleted, out Dictionary<string, string> resArchivIds, int? map2MandNr)
        {
            // Assigned up front so the out parameter holds an empty dictionary even when the
            // export throws before producing its own.
            resArchivIds = new Dictionary<string, string>();
            sMessage = "";
            string sMsg = "";
            int nRetCode = 0;
            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            CUDD2 uddExporter = new CUDD2(_SystemContext, _UserContext, null, uidTempDir, null, false, UniarchModul.Archive);
            if (map2MandNr.HasValue && map2MandNr.HasValue)
            {
                uddExporter.SetMapping2Mandant(
                    new ArcExportUDD2.Mapped2MandantKeys() { MandantNr = map2MandNr.Value }
                );
            }
            try
            {
                nRetCode = uddExporter.ExpDocumentsUA(sArrUADocIds, sOutputDir, out sMsg, bCheckMarkAsDeleted, out resArchivIds);
                if (nRetCode > 0)
                    sMessage = sMsg;
                else
                {
                    sMessage = string.Format("Export ist fehlgeschlagen!\n\n{0}",
                        sMsg);
                }
            }
            catch (Exception ex)
            {
                sMessage += string.Format("\n\n{0}",
                    ex.Message);
            }
            finally
            {
                if (Directory.Exists(uidTempDir))
                {
                    try
                    {
                        Directory.Delete(uidTempDir, true);
                    }
                    catch (Exception ex)
                    {
                        sMessage += string.Format("\n\n{0}",
                            ex.Message);
                    }
                }
            }
            return nRetCode;
        }
        
        /// <summary>
        /// Each read creates a new GUID formatted with "N": 32 hex digits without hyphens or
        /// braces.
        /// </summary>
        public string NewGuid
        {
            get
            {
                return System.Guid.NewGuid().ToString("N");
            }
        }

        /// <summary>
        /// Meant as a DocumentCompleted handler: it prints the loaded page and then disposes the
        /// browser, so the sender cannot be reused afterwards.
        /// </summary>
        private void PrintWebDocument(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            (sender as WebBrowser).Print();
            (sender as WebBrowser).Dispose();
        }

        /// <summary>
        /// Recreates six directories from scratch, deleting any existing one with its contents
        /// first, and returns false at the first failure, leaving the earlier ones already created.
        /// </summary>
        private bool CreateStaplingDirs(string strBaseDir)
        {
            //root
            DirectoryInfo dir1 = new DirectoryInfo(strBaseDir);
            try
            {
                if (dir1.Exists)
                    dir1.Delete(true);
                dir1.Create();
            }
            catch (Exception)
            {
                return false;
            }

            //ocrin
            string strOCRin = strBaseDir + "_ocrin";
            DirectoryInfo dir2 = new DirectoryInfo(strOCRin);
            try
            {
                if (dir2.Exists)
                    dir2.Delete(true);
                dir2.Create();
            }
            catch (Exception)
            {
                return false;
            }

            //ocrout
            string strOCRout = strBaseDir + "_ocrout";
            DirectoryInfo dir3 = new DirectoryInfo(strOCRout);
            try
            {
                if (dir3.Exists)
                    dir3.Delete(true);
                dir3.Create();
            }
            catch (Exception)
            {
                return false;
            }

            //rdata
            string strRdata = strBaseDir + "rdata";
            DirectoryInfo dir4 = new DirectoryInfo(strRdata);
            try
            {
                if (dir4.Exists)
                    dir4.Delete(true);
                dir4.Create();
            }
            catch (Exception)
            {
                return false;
            }

            //thumb
            string strThumb = strBaseDir + "thmb";
            DirectoryInfo dir5 = new DirectoryInfo(strThumb);
            try
            {
                if (dir5.Exists)
                    dir5.Delete(true);
                dir5.Create();
            }
            catch (Exception)
            {
                return false;
            }

            //idx
            string strIdx = strBaseDir + "idx";
            DirectoryInfo dir6 = new DirectoryInfo(strIdx);
            try
            {
                if (dir6.Exists)
                    dir6.Delete(true);
                dir6.Create();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Uses the shell "print" verb, so the program that prints is chosen by the file's
        /// registered type; the process is started hidden and not waited for.
        /// </summary>
        private void PrintFile(string strFilename)
        {
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(strFilename);
            psi.Verb = "print";
            psi.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo = psi;
            p.Start();
        }

        /// <summary>
        /// Maps a 1-based page number to a line of &lt;base&gt;\thmb\Index.dat: page 1 returns the
        /// first line, page 3 the third. A page of 0 or less, or one past the last line, returns an
        /// empty string; a missing Index.dat makes File.OpenRead throw.
        /// </summary>
        private string GetFilenameFromPageNumber(string strBaseDir, int nPageNumber)
        {
            strBaseDir += "\\thmb\\";
            using (StreamReader reader = new StreamReader(File.OpenRead(String.Format("{0}\\{1}", strBaseDir, "Index.dat"))))
            {
                string strLine;
                int nLine = 1;
                while ((strLine = reader.ReadLine()) != null)
                {
                    if (nPageNumber == nLine)
                        return strLine;
                    nLine++;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Clears and refills the temp folder Send_&lt;HEFT_ID&gt; through GetDocument, then builds
        /// a semicolon-separated list of files for common_cs.Email.SendDocuments.
        /// </summary>
        public bool SendStaplingFromID(string HEFT_ID, IntPtr handle, bool bSendOptionIndex, bool bSendOptionDMS, int nPage)
        {
            if (!SuccessfullRegistered) return false;

            //base/pfad uid
            string strBaseDir = _UserContext.Data.DEF_TMP + "\\ARCVIEW\\" + "\\" + "Send_" + HEFT_ID;
            DirectoryInfo di = new DirectoryInfo(strBaseDir);
            // A previous send of the same ID leaves this folder behind, so it is removed before
            // the document is retrieved into it again.
            if (di.Exists)
                di.Delete(true);
            UADocument doc = GetDocument(HEFT_ID, strBaseDir);

            string sFilenameList = String.Empty;

            //Path to Ocrin-Data
            string strOCRin = strBaseDir + "\\_ocrin\\";

            DirectoryInfo cDirectoryInfo = new DirectoryInfo(strOCRin);
            if (cDirectoryInfo.Exists)
            {
                // nPage 0 attaches every file in _ocrin; any other value attaches only the file
                // whose name sits on that line of the thumbnail index, and an unmatched page
                // aborts with false before any mail is sent.
                if (nPage == 0)
                {
                    foreach (FileInfo ocrinAttachment in cDirectoryInfo.GetFiles())
                    {
                        sFilenameList += strOCRin + ocrinAttachment.Name + ";";
                    }
                }
                else
                {
                    String strFilename = GetFilenameFromPageNumber(strBaseDir, nPage);
                    if (!string.IsNullOrEmpty(strFilename))
                        sFilenameList += strOCRin + strFilename + ";";
                    else
                        return false;
                }
            }

            // If _ocrin does not exist, no document files are added, so the list may hold only the
            // index HTML or be empty when it reaches SendDocuments.
            if (bSendOptionIndex)
            {
                string strOutputIndexhtm = GetIndexHtmlFromDocIndex(doc.GetDocIndex());
                if (!string.IsNullOrEmpty(strOutputIndexhtm))
                {
                    sFilenameList += strOutputIndexhtm + ";";
                }
            }

            common_cs.Email cEmail = new common_cs.Email();
            cEmail.Login(handle);
            cEmail.SendDocuments(sFilenameList);
            cEmail.Logout();
            return true;
        }

        /// <summary>
        /// Return codes: -1 when not registered or when the retrieved document has no _ocrin
        /// folder, 0 on success, -2 if the index HTML cannot be deleted, -3 if the temp folder
        /// cannot be deleted, and -4 if the zip cannot be deleted.
        /// </summary>
        public int SendStaplingAsZip(string HEFT_ID, IntPtr handle, bool bSendOptionIndex, bool bSendOptionDMS)
        {
            if (!SuccessfullRegistered) return -1;

            //base/pfad uid
            string strBaseDir = _UserContext.Data.DEF_TMP + "\\ARCVIEW\\" + "\\" + "Send_" + HEFT_ID;
            string strPath = _UserContext.Data.DEF_TMP + "\\ARCVIEW\\";
            DirectoryInfo di = new DirectoryInfo(strBaseDir);
            if (di.Exists) di.Delete(true);

            UADocument doc = GetDocument(HEFT_ID, strBaseDir);
            //Zip-File anlegen
            string sFilenameList = String.Empty;

            Zipper newZip = new Zipper();

            //Path to Ocrin-Data
            string strOCRin = strBaseDir + "\\_ocrin\\";


            DirectoryInfo cDirectoryInfo = new DirectoryInfo(strOCRin);
            if (cDirectoryInfo.Exists)
            {
                foreach (FileInfo ocrinAttachment in cDirectoryInfo.GetFiles())
                {
                    // Every _ocrin file is added with HEFT_ID as the second argument, and the
                    // index HTML is added with "Indexdaten" instead.
                    newZip.AddItem(strOCRin + ocrinAttachment.Name, HEFT_ID);
                }
            }
            else
                return -1;

            string strOutputIndexhtm = string.Empty;
            if (bSendOptionIndex)
            {
                strOutputIndexhtm = GetIndexHtmlFromDocIndex(doc.GetDocIndex());
                if (!string.IsNullOrEmpty(strOutputIndexhtm))
                {
                    newZip.AddItem(strOutputIndexhtm, "Indexdaten");
                }

            }

            // The zip is written as DEF_TMP\ARCVIEW\<HEFT_ID>.zip, beside the Send_ folder rather
            // than inside it, so deleting that folder does not remove it.
            string strZipOutputDirName = strPath + HEFT_ID + ".zip";
            newZip.Save(strZipOutputDirName);
            string sFilenameZipList = strZipOutputDirName + ";";

            common_cs.Email cEmail = new common_cs.Email();
            cEmail.Login(handle);
            cEmail.SendDocuments(sFilenameZipList);
            cEmail.Logout();

            File.Delete(strZipOutputDirName);

            // Cleanup runs in a fixed order, and the first step that throws returns its own code
            // and skips the steps after it.
            if (!string.IsNullOrEmpty(strOutputIndexhtm))
            {
                try
                {
                    File.Delete(strOutputIndexhtm);

                }
                catch (Exception)
                {
                    return -2;
                }
            }
            try
            {
                Directory.Delete(strBaseDir, true);

            }
            catch (Exception)
            {
                return -3;
            }
            try
            {
                File.Delete(strZipOutputDirName);

            }
            catch (Exception)
            {
                return -4;
            }
            return 0; // OK
        }

        /// <summary>
        /// Returns null when not registered, an empty string when the index has no DocUID, and
        /// otherwise the path of the written file DEF_TMP\ARCVIEW\&lt;DocUID&gt;.htm; callers test
        /// with IsNullOrEmpty, which covers both.
        /// </summary>
        private string GetIndexHtmlFromDocIndex(UADocIndex docIndex)
        {
            if (!SuccessfullRegistered) return null;

            if (!string.IsNullOrEmpty(docIndex.DocUID))
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine("<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.01 Transitional//EN\"");
                sb.AppendLine("\"http://www.w3.org/TR/html4/loose.dtd\">");

                sb.AppendLine("<html>");
                sb.AppendLine("<head>");
                sb.AppendLine("<title>Beschreibung der Seite</title>");
                sb.AppendLine("</head>");
                sb.AppendLine("<body>");
                sb.AppendLine("\t<div style=\"position:absolute; top:30px; left:10px; min-width:800px;\">");
                sb.AppendLine("\t<h1 style =\"text-align:center\">HeftungsID: " + docIndex.DocUID + "</h1>");
                sb.AppendLine("\t<table cellspacing=\"0\" cellpadding =\"3\" style=\"table-layout:fixed; \" border = \"1\" width = \"625px\">");
                sb.AppendLine("\t\t<tr style>");
                sb.AppendLine("\t\t\t<td style=\"width:25%\"><span><strong>Feldname</strong></span></td>");
                sb.AppendLine("\t\t\t<td ><span><strong>Feldinhalt</strong></span></td>");
                sb.AppendLine("\t\t</tr>");

                // One table row per index field, in the dictionary's enumeration order; keys and
                // values are concatenated into the markup as they are.
                foreach (var kvpair in docIndex.IndexFields)
                {

                    sb.AppendLine("\t\t<tr>");
                    sb.AppendLine("\t\t\t<td style=\"width:200px\">" + kvpair.Key + " </td>");
                    sb.AppendLine("\t\t\t<td>" + kvpair.Value + "</td>");
                    sb.AppendLine("\t\t</tr>");

                }

                sb.AppendLine("\t</table>");
                sb.AppendLine("\t</div>");
                sb.AppendLine("</body>");
                sb.AppendLine("</html>");

                string strOutput = _UserContext.Data.DEF_TMP + "\\ARCVIEW\\" + docIndex.DocUID + ".htm";

                // WriteAllText replaces an existing file of the same name, so repeated calls for
                // one DocUID overwrite the earlier HTML.
                File.WriteAllText(strOutput, sb.ToString());
                return strOutput;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Erstellt ein PDF für das angegebene Dokument und speichert es im angegebenen Ausgabeverzeichnis
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="outDir"></param>
        /// <returns></returns>
        public string BuildPDF(UADocument doc, string outDir)
        {
            // Builds the PDF through the single-argument overload, then moves it into outDir under
            // the same file name: "C:\tmp\a.pdf" with outDir "D:\out" becomes "D:\out\a.pdf".
            string pdf_path_org = BuildPDF(doc);

            if (!string.IsNullOrEmpty(pdf_path_org) && File.Exists(pdf_path_org))
            {
                try
                {
                    string pdf_path_new = Path.Combine(outDir, Path.GetFileName(pdf_path_org));
                    // File.Move throws if the target already exists or outDir is missing; the
                    // catch swallows that, the PDF stays at its original path, and null is
                    // returned, as it is when no PDF was produced.
                    File.Move(pdf_path_org, pdf_path_new);
                    return pdf_path_new;
                }
                catch
                {
                    // Fehler ignorieren -> weiter auf Return
                }
            }

            return null;
        }

        #endregion Methoden
    }

}
