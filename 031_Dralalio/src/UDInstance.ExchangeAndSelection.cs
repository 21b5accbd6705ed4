/*
 * Gives the UD instance exchange-file export and import, document, folder and page selection,
 * static client and office copy helpers, duplicate-invoice checks and several settings dialogs.
 * Export resolves document IDs through the stack manager and hands them to a CUDD2 exporter.
 * Import parses a UDD2 or VALLERA file into a data set and checks that every SYS_ARO index entry
 * names the same target. It then checks the client, and only after that does CUDD2 write the
 * documents. Both directions work in a per-user temporary directory that they try to delete at the
 * end, and they report their outcome through an out message. Selection calls go to the document
 * manager, while the static helpers build their own system context and ODBC connection instead of
 * using instance state.
 */
using DatevConnectApiClient;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.Bririvan;
using Dralalio.Bririvan.UDDataUICtrl;
using Dralalio.Bririvan.UDInputMaskCtrl;
using Dralalio.Viewer.Controls.UADocManagerCtrl;
using UnidesAE.Settings;
using UARegel;
using UAManagement;
using UAManagement.Helpers;
using UACommon;
using UACommonDlg;
using System.Data.Odbc;
using common_cs;
using Dralalio.UACommon.Einkommensteuer;
using CommonCsDB;
using Dralalio.UACommon.Kostenstellenaufteilung;
using Dralalio.DB.DataSetsDecNum;
using UACommon.ElsterFeld;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;

namespace Dralalio
{
    public partial class UDInstance : CapInstance
    {
        /// <summary>
        /// Reads and writes straight through to the user context; the instance keeps no copy, so
        /// the value always follows what the user context holds.
        /// </summary>
        public bool ShowDelSourceFilesQry
        {
            get => this._UserContext.Data.ShowDelSourceFilesQryUD;
            set => this._UserContext.Data.ShowDelSourceFilesQryUD = value;
        }

        /// <summary>
        /// Pass-through to the user context's project-field flag; setting it only stores the value,
        /// and nothing is redrawn here.
        /// </summary>
        public bool ShowProjekte
        {
            get => this._UserContext.Data.UD_ShowProjectField;
            set
            {
                this._UserContext.Data.UD_ShowProjectField = value;
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base class member rather than overriding it, and a
        /// call through a CapInstance reference reaches the base version. It acts only when UI and
        /// input mask both exist, the active tab is exactly "Erfassung" (ordinal, case-sensitive
        /// comparison) and the mask is a UDGeneralInputMask. In every other case it returns
        /// quietly.
        /// </summary>
        public new void SetSplittTabActiv()
        {
            if (this._UADataUI == null || this._InputMask == null)
                return;
            string tabAktiv = this._UADataUI.GetTabAktiv();
            if (string.IsNullOrWhiteSpace(tabAktiv) || !string.Equals(tabAktiv, "Erfassung") || !(this._InputMask is UDGeneralInputMask))
                return;
            (this._InputMask as UDGeneralInputMask).ChangeActivTab();
        }

        public void DlgRuleOverview()
        {
            // Opens the rule overview modally for the current client, office and business numbers,
            // using the UD connection string and the user's abbreviation; the Fibu setting is
            // passed as its integer value.
            new global::UARegel.DlgMandRulesOverview(_SystemContext.Data.DBContext.ConnStrUD, _UserContext.Data.StrKuerzel, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, _MandantenContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu).ShowDialog();
        }
        /// <summary>
        /// Exports the given documents into sOutputDir and returns the count from the exporter; 0
        /// means nothing was exported or the stack manager is not ready. IDs the stack manager
        /// cannot resolve are dropped silently, but the message still counts them in the total. For
        /// example, 5 IDs of which 3 resolve and 3 are written give the line "3 von 5".
        /// </summary>
        public int CreateExchangeFilesFromUD(string[] sArrUDDocIds, string sOutputDir, out string sMessage)
        {
            sMessage = "";
            int num = 0;
            if (_StapelManager == null || !_StapelManager.SuccessfullRegistered)
            {
                sMessage = "StapelManager ist nicht initialisiert.";
                return 0;
            }
            List<CCapUDDocument> ccapUdDocumentList = new List<CCapUDDocument>();
            foreach (string docId in sArrUDDocIds)
            {
                CCapUDDocument documentFromId = _StapelManager.GetDocumentFromID(docId);
                if (documentFromId != null)
                    ccapUdDocumentList.Add(documentFromId);
            }
            CCapUDDocument[] array = ccapUdDocumentList.ToArray();
            // Per-user working directory for the exporter; it is removed in the finally block
            // below, and a failed delete is appended to the message instead of being thrown.
            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            // The exporter takes the stack manager's client context and external Fibu setting, the
            // ones the documents were loaded under.
            UACommonUD.CUDD2 cudD2 = new UACommonUD.CUDD2(SystemContext, UserContext, _StapelManager.MandantContext, uidTempDir, _StapelManager.ExternFibu, true, UniarchModul.Unknown);
            string str = "";
            if (ccapUdDocumentList.Count > 0)
            {
                try
                {
                    // On a positive count the success line reports the exporter's own
                    // ExportedDocCounter; on zero the exporter's text in str is passed on
                    // unchanged.
                    num = cudD2.ExpDocumentsUD(array, sOutputDir, out str);
                    if (num > 0)
                        sMessage = sMessage + string.Format("Es wurden {0} von {1} Heftungen exportiert.\n", cudD2.ExportedDocCounter, sArrUDDocIds.Length);
                    else
                        sMessage += str;
                }
                catch (Exception ex)
                {
                    // The exception text replaces anything built so far, but the finally block
                    // still runs and may append a delete error to it.
                    sMessage = ex.Message;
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
                            sMessage = sMessage + string.Format("\n{0}\n", ex.Message);
                        }
                    }
                }
            }
            else
                sMessage = string.Format("Export ist fehlgeschlagen!\n\nEs wurden 0 von {0} Heftungen exportiert.\n", sArrUDDocIds.Length);
            return num;
        }
        /// <summary>
        /// Raised during import when the client check on the file fails without a message. Handlers
        /// get the file's client number and the current one and may set Cancel to stop the import;
        /// with no handler attached the import is refused.
        /// </summary>
        public event EventHandler<BeforeImportMandantChangedEventArgs> BeforeImportMandantChanged;

        /// <summary>
        /// Imports one exchange file into the current client. It refuses in office mode (Kanzlei
        /// above 0) and when the stack manager is not registered. Errors from the SYS_ARO and
        /// client checks are caught, turned into sMessage and stop the import, after which the
        /// temporary directory is still removed.
        /// </summary>
        public int ImportExchangeFileInUD(string sImpFileName, out string sMessage)
        {
            sMessage = "";
            string str1 = "Der Import kann nicht initialisiert werden.";
            if (_StapelManager == null || !_StapelManager.SuccessfullRegistered)
            {
                sMessage = "StapelManager ist nicht initialisiert.";
                return 0;
            }
            if (_MandantenContext.Data.Kanzlei > 0)
            {
                sMessage = "Das Importieren einer Austauschdatei ist im Kanzleimodus nicht möglich.";
                return 0;
            }

            // Passed by ref to the parsers, so whatever path they leave in it is the one the
            // importer uses and the cleanup deletes.
            string uidTempDir = CHelpers.GetUIDTempDir(_UserContext);
            System.Data.DataSet ds = null;
            string Msg = "";
            bool blnSuccessful;
            bool blnIsVallera = false;
            // The extension is upper-cased, so ".udd3" and ".UDD3" both take the VALLERA parser. Every
            // other extension is parsed as UDD2.
            if (Path.GetExtension(sImpFileName).ToUpper() == ".UDD3")
            {
                ds = UACommonUD.CUDD2.GetXMLExportDataSetVALLERA(sImpFileName, ref uidTempDir, out Msg, out blnSuccessful);
                blnIsVallera = true;
            }
            else
            {
                ds = UACommonUD.CUDD2.GetXMLExportDataSet(sImpFileName, ref uidTempDir, out Msg, out blnSuccessful);
                blnIsVallera = false;
            }

            int num1 = 0;
            // True means skip the import step; it is set by any caught validation error or by a
            // handler's Cancel.
            bool flag = false;
            string sAro = String.Empty;
            try
            {
                // A failed parse returns at once with the parser's message.
                if (!blnSuccessful)
                {
                    sMessage = Msg;
                    return 0;
                }

                //UDD2-PERF In einem MandantenAdimodus wird die Mandanten.Automatisch überprüft ob die zu importierten Dokumente in den korrekten Mandanten importert werden.
                int num2 = 0;
                if (blnIsVallera)
                {
                    DsXMLExportVALLERA ds_VALLERA = ds as DsXMLExportVALLERA;
                    // The first SYS_ARO entry in the document index sets the target; a file
                    // without any SYS_ARO entry is rejected as faulty.
                    DsXMLExportVALLERA.INDEXRow sysAro = ((ds as DsXMLExportVALLERA).INDEX).FirstOrDefault(f => f.NAME == "SYS_ARO");
                    if (sysAro == null)
                    {
                        Msg = string.Format("{0} Austauschdatei ist fehlerhaft,", str1);
                        throw new System.Exception(string.Format("{0} Der Dokumentenindex enthält kein 'SYS_ARO' Eintrag.", Msg));
                    }
                    sAro = sysAro.WERT;
                    // Counts SYS_ARO entries whose value differs from the first one, ignoring
                    // letter case, so entries that differ only in case still match; any other
                    // difference makes the count nonzero and aborts the import.
                    num2 = ds_VALLERA.INDEX.Where(p => p.NAME == "SYS_ARO" && p.WERT.ToUpper() != sAro.ToUpper()).ToArray().Length;
                }
                else
                {
                    // Same checks as the VALLERA branch, applied to the UDD2 data set; only the
                    // error text differs.
                    DsXMLExport ds_UDD = ds as DsXMLExport;
                    DsXMLExport.INDEXRow sysAro = ((ds as DsXMLExport).INDEX).FirstOrDefault(f => f.NAME == "SYS_ARO");
                    if (sysAro == null)
                    {
                        Msg = string.Format("{0} UUD2-Datei ist fehlerhaft,", str1);
                        throw new System.Exception(string.Format("{0} Der Dokumentenindex enthält kein 'SYS_ARO' Eintrag.", Msg));
                    }
                    sAro = sysAro.WERT;
                    num2 = ds_UDD.INDEX.Where(p => p.NAME == "SYS_ARO" && p.WERT.ToUpper() != sAro.ToUpper()).ToArray().Length;
                }

                // Any deviating SYS_ARO entry aborts the import before any client check.
                if (num2 > 0)
                    throw new System.Exception(string.Format("{0} Die Importdatei enthält Dokumente mit unterschiedlichen Archivierungszielordnern.", str1));
                // An empty SYS_ARO value skips the client check entirely and goes on to the import
                // with an empty target.
                if (!string.IsNullOrEmpty(sAro))
                {
                    int outMandNr;
                    int outKanzlei;
                    // Besides accepting or rejecting the target, IsRechnung fills outMandNr and
                    // outKanzlei, which feed the event arguments and the refusal message below.
                    if (!CHelpers.IsRechnung(sAro, out outMandNr, out outKanzlei))
                        throw new System.Exception(string.Format("{0} Die Importdatei enthält keine Dokumente für Unides-Import.", str1));
                    string strMsg = "";
                    // The client check runs against the parsed data set of the matching format. A
                    // false result with a message is a hard error. A false result without one goes
                    // to the BeforeImportMandantChanged handlers, the only way past it.
                    bool flag2 = blnIsVallera ? UACommonUD.CUDD2.CheckMandantDatenVALLERA(_StapelManager, ds as DsXMLExportVALLERA, out strMsg) : UACommonUD.CUDD2.CheckMandantDaten(_StapelManager, ds as DsXMLExport, out strMsg);
                    if (!flag2)
                    {
                        if (!string.IsNullOrEmpty(strMsg))
                        {
                            throw new System.Exception(strMsg);
                        }
                        var arg = new BeforeImportMandantChangedEventArgs
                        {
                            ImpotMandantNummer = outMandNr,
                            AktuelleMandantNummer = _MandantenContext.Data.MandantNr
                        };
                        if (BeforeImportMandantChanged != null)
                        {
                            BeforeImportMandantChanged(this, arg);
                            // Rewrites every colon-delimited run of eight digits in the target to
                            // outMandNr, zero-padded to eight places; with outMandNr 1234 each
                            // such segment becomes ":00001234:". This happens before Cancel is
                            // read, but a cancelled import never uses the rewritten value.
                            sAro = Regex.Replace(sAro, ":\\d{8}:", ":" + outMandNr.ToString("00000000") + ":");
                        }
                        else
                            throw new Exception(UACommonUD.CUDD2.GetMandImportNotAllowMsg(outMandNr, outKanzlei, 0));
                        // A handler refuses through Cancel; the import is then skipped without a
                        // message, so sMessage stays empty.
                        if (arg.Cancel)
                            flag = true;
                    }
                }
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                flag = true;
            }
            // Reached only when no check failed and no handler cancelled.
            if (!flag)
            {
                // Unlike export, the importer uses this instance's client context and external
                // Fibu setting, the target of the import.
                UACommonUD.CUDD2 cudD2 = new UACommonUD.CUDD2(_SystemContext, _UserContext, _MandantenContext, uidTempDir, _ExternFibu, true, UniarchModul.Unknown);
                // A fresh 32-character upper-case hex GUID without dashes identifies this import
                // run and is handed to the importer.
                string guidString = Guid.NewGuid().ToString("N").ToUpper();
                if (_SystemContext.Resources.ProgressInfo != null)
                    _SystemContext.Resources.ProgressInfo.Step(-1, "Importieren", true);
                // Extra dialogs during the import appear only for the normal OEM type.
                bool showAeDialogs = _SystemContext.Data.OEM == OEM_TYPE.Normal;
                if (blnIsVallera)
                    cudD2.ImportUDD3_UD((ds as DsXMLExportVALLERA), _SystemContext.Data.Fibu, _StapelManager, guidString, sAro, out sMessage, showAeDialogs);
                else
                    cudD2.ImportUDD2_UD((ds as DsXMLExport), _SystemContext.Data.Fibu, _StapelManager, guidString, sAro, out sMessage, showAeDialogs);
                // The importer reports problems through sMessage; an empty or whitespace result is
                // read as success.
                if (string.IsNullOrWhiteSpace(sMessage))
                    sMessage = "Der Import wurde erfolgreich abgeschlossen.";
            }
            // Runs after a successful import and after a caught validation error; a failing delete
            // is appended to the message, not thrown.
            if (Directory.Exists(uidTempDir))
            {
                try
                {
                    Directory.Delete(uidTempDir, true);
                }
                catch (Exception ex)
                {
                    sMessage = sMessage + string.Format("\n{0}\n", ex.Message);
                }
            }

            return num1;
        }

        /// <summary>
        /// Variant that always parses the file as VALLERA, whatever its extension. The client check
        /// runs against the file's MANDANTEN table.
        /// </summary>
        public int ImportExchangeFileInUD_VALLERA(string sImpFileName, out string sMessage)
        {
            sMessage = "";
            string errorMessage = "Der Import kann nicht initialisiert werden.";
            if (_StapelManager == null || !_StapelManager.SuccessfullRegistered)
            {
                sMessage = "StapelManager ist nicht initialisiert.";
                return 0;
            }
            if (_MandantenContext.Data.Kanzlei > 0)
            {
                sMessage = "Das Importieren einer Austauschdatei ist im Kanzleimodus nicht möglich.";
                return 0;
            }

            string sTempDir = CHelpers.GetUIDTempDir(_UserContext);
            DsXMLExportVALLERA dSet = null;
            string msgString = "";
            bool blnSuccessful;
            // Always the VALLERA parser; sTempDir is passed by ref so the later steps use the
            // directory it leaves behind.
            dSet = UACommonUD.CUDD2.GetXMLExportDataSetVALLERA(sImpFileName, ref sTempDir, out msgString, out blnSuccessful);

            int cnt = 0;
            bool abort = false;
            string sAro = string.Empty;
            try
            {
                if (!blnSuccessful)
                {
                    sMessage = msgString;
                    return 0;
                }

                // Same SYS_ARO rules as the general import: a missing entry, or entries that
                // differ other than in letter case, stop the import.
                DsXMLExportVALLERA.INDEXRow sysAro = dSet.INDEX.FirstOrDefault(f => f.NAME == "SYS_ARO");
                if (sysAro == null)
                {
                    msgString = string.Format("{0} UUD2-Datei ist fehlerhaft,", errorMessage);
                    throw new Exception(string.Format("{0} Der Dokumentenindex enthält kein 'SYS_ARO' Eintrag.", msgString));
                }
                sAro = sysAro.WERT;
                if (dSet.INDEX.Where(p => p.NAME == "SYS_ARO" && p.WERT.ToUpper() != sAro.ToUpper()).ToArray().Length > 0)
                    throw new Exception(string.Format("{0} Die Importdatei enthält Dokumente mit unterschiedlichen Archivierungszielordnern.", errorMessage));

                if (sysAro.WERT != null && !string.IsNullOrEmpty(sysAro.WERT))
                {
                    int outMandNr, outKanzlei;
                    if (!CHelpers.IsRechnung(sysAro.WERT, out outMandNr, out outKanzlei))
                        throw new Exception(string.Format("{0} Die Importdatei enthält keine Dokumente für Unides-Import.", errorMessage));
                    string strMsg = "";
                    // Unlike the general import, the client is checked against the file's
                    // MANDANTEN table. A message from the check is a hard error. A bare false goes
                    // to the BeforeImportMandantChanged handlers, and with none attached the
                    // import is refused.
                    if (!UACommonUD.CUDD2.CurrentMandInMandTableCheckVALLERA(_StapelManager, out strMsg, dSet.MANDANTEN, false))
                    {
                        if (!string.IsNullOrEmpty(strMsg))
                            throw new Exception(strMsg);

                        var arg = new BeforeImportMandantChangedEventArgs
                        {
                            ImpotMandantNummer = outMandNr,
                            AktuelleMandantNummer = _MandantenContext.Data.MandantNr
                        };
                        if (BeforeImportMandantChanged != null)
                        {
                            BeforeImportMandantChanged(this, arg);
                            // Same eight-digit segment rewrite as in the general import; client
                            // 77, for example, gives ":00000077:".
                            sAro = Regex.Replace(sAro, ":\\d{8}:", ":" + outMandNr.ToString("00000000") + ":");
                        }
                        else
                            throw new Exception(UACommonUD.CUDD2.GetMandImportNotAllowMsg(outMandNr, outKanzlei, 0));

                        if (arg.Cancel)
                            abort = true;
                    }
                }
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                abort = true;
            }

            // Only a run with no failed check and no cancel reaches the importer, with a fresh
            // upper-case GUID without dashes identifying it.
            if (!abort)
            {
                var xport = new UACommonUD.CUDD2(_SystemContext, _UserContext, _MandantenContext, sTempDir, _ExternFibu, true, UniarchModul.Unknown);
                string sendung = Guid.NewGuid().ToString("N").ToUpper();
                if (_SystemContext.Resources.ProgressInfo != null)
                    _SystemContext.Resources.ProgressInfo.Step(-1, "Importieren", true);
                bool showAeDialogs = _SystemContext.Data.OEM == OEM_TYPE.Normal;
                xport.ImportUDD3_UD(dSet, _SystemContext.Data.Fibu, _StapelManager, sendung, sAro, out sMessage, showAeDialogs);

                if (string.IsNullOrWhiteSpace(sMessage))
                    sMessage = "Der Import wurde erfolgreich abgeschlossen.";
            }

            // The temp directory is removed on this path whatever the import result; a failing
            // delete adds its message to sMessage.
            if (Directory.Exists(sTempDir))
            {
                try
                {
                    Directory.Delete(sTempDir, true);
                }
                catch (Exception ex)
                {
                    sMessage += string.Format("\n{0}\n", ex.Message);
                }
            }
            return cnt;
        }

        /// <summary>
        /// Opens the next-document settings for the current user and module modally; nothing is
        /// read back from the dialog here.
        /// </summary>
        public void SetNextSettings()
        {
            new DlgNextDoc(_UserContext, Modul).ShowDialog();
        }

        /// <summary>
        /// Refreshes the account input masks only when the data UI is the UD variant; with any
        /// other UI, or none, nothing happens.
        /// </summary>
        public void RefreshKontoView()
        {
            if (_UADataUI != null && _UADataUI is UDDataUI)
            {
                _UADataUI.RefreshManagmentKontoInputMasks();
            }
        }

        /// <summary>
        /// The three SetSelected methods forward to the document manager and return its result,
        /// passing bAddToCurrentSelection through unchanged; without a manager they return false.
        /// </summary>
        public bool SetSelectedDocs(List<string> strlDocIDs, bool bAddToCurrentSelection)
        {
            if (_UADocManager != null)
            {
                return _UADocManager.SetSelectedDocs(strlDocIDs, bAddToCurrentSelection);
            }
            return false;
        }

        public bool SetSelectedFolder(List<string> strlFolderIDs, bool bAddToCurrentSelection)
        {
            if (_UADocManager != null)
            {
                return _UADocManager.SetSelectedFolder(strlFolderIDs, bAddToCurrentSelection);
            }
            return false;
        }

        public bool SetSelectedPages(List<string> strlPageIDs, bool bAddToCurrentSelection)
        {
            if (_UADocManager != null)
            {
                return _UADocManager.SetSelectedPages(strlPageIDs, bAddToCurrentSelection);
            }
            return false;
        }

        /// <summary>
        /// The three Get methods return null, not an empty array, when no document manager exists,
        /// so callers must check for null.
        /// </summary>
        public string[] GetSelectedDocIDs()
        {
            if (_UADocManager != null)
            {
                return _UADocManager.GetSelectedDocIDs();
            }
            return null;
        }

        public string[] GetSelectedFolderIDs()
        {
            if (_UADocManager != null)
            {
                return _UADocManager.GetSelectedFolderIDs();
            }
            return null;
        }

        public string[] GetSelectedPageIDs()
        {
            if (_UADocManager != null)
            {
                return _UADocManager.GetSelectedPageIDs();
            }
            return null;
        }

        /// <summary>
        /// Copies a client's data from nMandFrom to nMandTo, or moves it when bVerschieben is set.
        /// It builds its own system context and ODBC connection, so it needs no instance and sees
        /// no instance state. A failing context creation sets ErrorMsg and rethrows; otherwise
        /// ErrorMsg stays null. Both office arguments to DoCopy are 0.
        /// </summary>
        public static BoolResult DoMandantCopy(int nMandFrom, int nMandTo, bool bVerschieben, out string ErrorMsg)
        {
            CSystemContext sysCtx = null;

            ErrorMsg = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                throw;
            }

            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            // The connection is disposed when the using block ends, also when DoCopy throws; the
            // connection string is passed to DoCopy separately as well.
            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();

                return Dralalio.UACommonUD.CMandCopy.DoCopy(nMandFrom, nMandTo, sysCtx.Data.Fibu, false, 0, 0, conn, OdbcConnectionString, sysCtx.Data.DBContext.DbType, bVerschieben, false);
            }
        }

        /// <summary>
        /// Office-level counterpart: the same numbers go in both as client and as office arguments,
        /// so office 3 to 5 passes 3 and 5 for both pairs. Handling of a failing context matches
        /// DoMandantCopy.
        /// </summary>
        public static BoolResult DoKanzleiCopy(int nKanzleiNrFrom, int nKanzleiNrTo, bool bVerschieben, out string ErrorMsg)
        {
            CSystemContext sysCtx = null;
            ErrorMsg = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                throw;
            }

            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();

                return Dralalio.UACommonUD.CMandCopy.DoCopy(nKanzleiNrFrom, nKanzleiNrTo, sysCtx.Data.Fibu, false, nKanzleiNrFrom, nKanzleiNrTo, conn, OdbcConnectionString, sysCtx.Data.DBContext.DbType, bVerschieben, false);
            }
        }

        /// <summary>
        /// Moves or copies archived documents between clients. Unlike the copy methods, a failing
        /// context creation is returned as a failed BoolResult carrying the message instead of
        /// being thrown. A failure to open the connection still throws.
        /// </summary>
        public static BoolResult DoMoveOrCopyMandArcDocs(int nMandFrom, int nMandTo, bool bVerschieben)
        {
            CSystemContext sysCtx = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                string ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                return new BoolResult { Result = false, Error = new CManageError(ErrorMsg) };
            }
            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();
                return UACommonUD.CMandCopy.DoMoveOrCopyMandArcDocs(nMandFrom, nMandTo, sysCtx.Data.Fibu, 0, 0, conn, sysCtx.Data.DBContext.DbType, bVerschieben);
            }
        }

        /// <summary>
        /// Office variant of the archive move: it calls the same CMandCopy method but passes the
        /// office numbers as the office arguments too, instead of 0.
        /// </summary>
        public static BoolResult DoMoveOrCopyKanzleiArcDocs(int nKanzleiNrFrom, int nKanzleiNrTo, bool bVerschieben)
        {
            CSystemContext sysCtx = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                string ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                return new BoolResult { Result = false, Error = new CManageError(ErrorMsg) };
            }
            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();
                return UACommonUD.CMandCopy.DoMoveOrCopyMandArcDocs(nKanzleiNrFrom, nKanzleiNrTo, sysCtx.Data.Fibu, nKanzleiNrFrom, nKanzleiNrTo, conn, sysCtx.Data.DBContext.DbType, bVerschieben);
            }
        }

        /// <summary>
        /// Counts archived documents of a client with office argument 0; a context creation error
        /// comes back in the IntResult's Error, not as an exception.
        /// </summary>
        public static IntResult GetArcDocsCountByMandant(int nMandant)
        {
            CSystemContext sysCtx = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                string ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                return new IntResult { Error = new CManageError(ErrorMsg) };
            }
            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();
                return Dralalio.UACommonUD.CMandCopy.GetArcDocsCountByMandant(nMandant, 0, sysCtx.Data.Fibu, conn);
            }
        }

        /// <summary>
        /// Created on first access, and only once the instance is registered; before that it
        /// returns the current field, which may still be null. Later calls reuse the same manager
        /// with the client context it was built with.
        /// </summary>
        public UACommonUD.ZUGFeRDManager ZUGFeRD
        {
            get
            {
                if (SuccessfullRegistered && _ZUGFeRD == null)
                {
                    _ZUGFeRD = new UACommonUD.ZUGFeRDManager(_MandantenContext);
                }
                return _ZUGFeRD;
            }
        }

        /// <summary>
        /// The office count calls the client count method with the office number in both positions.
        /// </summary>
        public static IntResult GetArcDocsCountByKanzlei(int nKanzleiNr)
        {
            CSystemContext sysCtx = null;
            try
            {
                sysCtx = new CSystemContext();
            }
            catch (Exception ex)
            {
                string ErrorMsg = string.Format("Es ist ein Fehler beim Erstellen von CSystemContext-Objekts aufgetreten. {0}{1}", Environment.NewLine, ex.Message);
                return new IntResult { Error = new CManageError(ErrorMsg) };
            }
            string OdbcConnectionString = sysCtx.Data.DBContext.ConnStrUD;

            using (OdbcConnection conn = new OdbcConnection(OdbcConnectionString))
            {
                conn.Open();
                return Dralalio.UACommonUD.CMandCopy.GetArcDocsCountByMandant(nKanzleiNr, nKanzleiNr, sysCtx.Data.Fibu, conn);
            }
        }

        /// <summary>
        /// Reads the VER key of the UD section from the Unides ini, falling back to "0.0.0"; a
        /// value that is not a valid version string makes the Version constructor throw.
        /// </summary>
        public override Version GetVersion()
        {
            string IniFilePath = CHelpFunctions.GetUnidesIniPath();
            return new Version(CHelpFunctions.GetValueFromUnidesIni("VER", "UD", "0.0.0", IniFilePath));
        }

        /// <summary>
        /// Delegates to the current stack of the stack manager; returns false when there is no
        /// current stack.
        /// </summary>
        public bool SEPATransfer()
        {
            var aktuellerStapel = this.StapelManager.GetCurrentStack();
            if (aktuellerStapel != null)
                return aktuellerStapel.SEPATransfer();

            return false;
        }

        /// <summary>
        /// GUI Methode zum Check auf doppelte Rechnungen. Falls eine Doublette gefunden wurde wird eine GUI generiert. Damit sollte verhindert werden das Anwender ganz einfach Rechnungen löschen können. Da man im GUI einen Edit and Continue hat kann man auch so Rechnungen in unides Importieren die z.B. Preopen vom System selber in DATEV angelegt wurden. 
        /// </summary>
        /// <param name="BelegNr">Belegnummer</param>
        /// <param name="Datum">Rechnungsdatum</param>
        /// <param name="Brutto">Brutto</param>
        /// <param name="ShowEditAndContinue">Soll Edit and Continue angezeigt werden(wenn false nur OK)</param>
        /// <returns>Erfolgt Edit, Continue, Cancel</returns>
        public UACommonUD.DoublettenChecker.CheckDoubletteResult Check4DoubletteGui(string BelegNr, DateTime Datum, double Brutto, bool ShowEditAndContinue = false)
        {
            // Without a user context the check is skipped and NO_USER_CONTEXT is returned, so the caller
            // proceeds.
            if (_UserContext != null && _UserContext.Data != null)
                return UACommonUD.DoublettenChecker.CheckDoublette(BelegNr, Datum, Brutto, _UserContext, ShowEditAndContinue);
            else
                return UACommonUD.DoublettenChecker.CheckDoubletteResult.NO_USER_CONTEXT;
        }

        /// <summary>
        /// Prüft alle Datenbanken ob in dem System ein Dokuemnt sich befindet was in der übergebenen Belgenummer, Datum und Brutto beinhaltet. Dies ist nötig damit man Importe gegen Doubletten absichert.
        /// </summary>
        /// <param name="BelegNr">Belegnummer</param>
        /// <param name="Datum">Rechnungsdatum</param>
        /// <param name="Brutto">Brutto</param>
        /// <returns>Liste an Doubletten</returns>
        public UACommonUD.DOUBLETTE[] Check4Doublette(string BelegNr, DateTime Datum, double Brutto)
        {
            // Without a user context no search runs and null is returned.
            if (_UserContext != null && _UserContext.Data != null)
                return UACommonUD.DoublettenChecker.SucheDoubletten(BelegNr, Datum, Brutto, _UserContext);
            else
                return null;
        }

        /// <summary>
        /// Modal document overview for the current user context.
        /// </summary>
        public void ShowDocumentOverwiew()
        {
            new DlgMndDokOverview(_UserContext).ShowDialog();
        }

        #region Goto Document Dialog

        /// <summary>
        /// The four Select methods pass the skip flags unchanged to the document manager and do
        /// nothing when there is none; which document counts as first, last, next or previous is
        /// decided there.
        /// </summary>
        public void SelectFirstDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            if (UADocManager != null)
            {
                UADocManager.SelectFirstDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
            }
        }

        public void SelectLastDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            if (UADocManager != null)
            {
                UADocManager.SelectLastDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
            }
        }

        public void SelectNextDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            if (UADocManager != null)
            {
                UADocManager.SelectNextDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
            }
        }

        public void SelectPreviousDocument(bool bSkipStateGreen, bool bSkipArchived, bool bSkipStateLocked, bool bSkipFibuExported, bool bSkipDMSExported)
        {
            if (UADocManager != null)
            {
                UADocManager.SelectPreviousDocument(bSkipStateGreen, bSkipArchived, bSkipStateLocked, bSkipFibuExported, bSkipDMSExported);
            }
        }


        /// <summary>
        /// Returns the manager's result for moving to the next visual page; this call and the
        /// previous-page call both pass false.
        /// </summary>
        public bool SelectNextPage()
        {
            return _UADocManager.SetNextVisualPage(false);
        }

        public bool SelectPreviousPage()
        {
            return _UADocManager.SetPreviousVisualPage(false);
        }

        #endregion

        // AEPERF4 DlgParallelOcr GUI-Methode für DlgParallelOcr
        public void SetParallelOcrProcessGUI()
        {
            // The dialog starts from the current parallel OCR setting. On OK the value is stored
            // in the system context and also written to the OCR section of the start info file; on
            // cancel both stay unchanged.
            DlgParallelOcr dlgParOcr = new DlgParallelOcr(_SystemContext.Data.OCR_PARALLEL);
            if (dlgParOcr.ShowDialog() == DialogResult.OK)
            {
                _SystemContext.Data.OCR_PARALLEL = dlgParOcr.nParOcr;
                CHelpFunctions.WritePrivateProfileString("OCR", "OCR_PARALLEL", _SystemContext.Data.OCR_PARALLEL.ToString(), CHelpFunctions.GetStartInfoPath());
            }
        }
        // AEPERF4 DlgParallelOcr GUI-Methode für DlgParallelOcr

        // AE-E-Rechnung18
        public void ShowERechnungValidationOptions()
        {
            // On OK only the in-memory system context flag changes; nothing is written to a file
            // here.
            UACommonDlg.E_Rechnung.DlgERechnungValidateOptions dlgOpt = new UACommonDlg.E_Rechnung.DlgERechnungValidateOptions(_SystemContext.Data.AllowE_RechnungWithoutBaseData);
            if (dlgOpt.ShowDialog() == DialogResult.OK)
            {
                _SystemContext.Data.AllowE_RechnungWithoutBaseData = dlgOpt.AllowE_RechnungWithoutBaseData;
            }
        }

        public void ShowAnalyseSettings()
        {
            // Works out the effective AI setting. With the global switch off, the client's own
            // KI_Enabled decides; with it on, AI is on unless the client has KI_Disabled_Global
            // set. For example, global on and client KI_Disabled_Global true give false.
            bool systemKIEnabled = _SystemContext.Data.KI_EnabledGlobal;
            if (!systemKIEnabled)
            {
                systemKIEnabled = _MandantenContext.Data.KI_Enabled;
            }
            else
            {
                systemKIEnabled = !_MandantenContext.Data.KI_Disabled_Global;
            }
            // The client-level option is offered only when the global switch is off and a real
            // client is selected (MandantNr not -1).
            bool localKIEnabled = !_SystemContext.Data.KI_EnabledGlobal && _MandantenContext.Data.MandantNr != -1;
            DlgAnalyseSettings dlg = new DlgAnalyseSettings(_UserContext.Data.UD_AutoAnalyse, _UserContext.Data.RP_Analyse, systemKIEnabled, localKIEnabled);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Both analysis flags are always saved, and the stack manager's auto-analysis flag
                // is updated too when one exists. The client's KI_Enabled is written only when the
                // dialog returns a value; null leaves it untouched.
                dlg.GetStatus(out bool unidesAutoAnalyse, out bool remPAutoAnalyse, out bool? mandGrunddatenKIEnabled);
                _UserContext.Data.UD_AutoAnalyse = unidesAutoAnalyse;
                if (this.StapelManager != null)
                {
                    this.StapelManager.AutoAnalyse = unidesAutoAnalyse;
                }
                _UserContext.Data.RP_Analyse = remPAutoAnalyse;
                if (mandGrunddatenKIEnabled != null)
                {
                    _MandantenContext.Data.KI_Enabled = (bool)mandGrunddatenKIEnabled;
                }
            }
        }

        /// <summary>
        /// Opens a new UD connection for each call and reads the cost-centre split of one document.
        /// It returns null both when the reader returns null and when the list is empty, never an
        /// empty array.
        /// </summary>
        public KostenstellenaufteilungInfo[] GetKostenstellenaufteilung(string docUID)
        {
            using (var conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                conn.Open();
                List<KostenstellenaufteilungInfo> kstAufteilung = Kostenstellenaufteilung.GetByDocUID(docUID, conn);
               
                if(kstAufteilung != null && kstAufteilung.Count > 0)
                {
                    return kstAufteilung.ToArray();
                }
            }

            return null;
        }
    }
}
