/*
 * Builds the search text for a scanned document, moves a fetched workflow result back into a
 * stack, and wraps single calls to the approve service. PrepareFulltextForDocument downloads each
 * page's full-text file into a temporary directory. It joins their lines with page markers and
 * appends the document's index fields, with date fields converted. PrepareFulltextForWFRecherche
 * rebuilds a CStack from the document's stack row so it can load the document, then stores that
 * text in SYS_WF_FULLTEXT. InsertToStack reads the job row, optionally archives, relinks the
 * folder or document into the target stack, deletes the job and moves its tracking rows into the
 * archive tables. The service wrappers get a service from GetApproveService, call one operation,
 * disconnect, and turn exceptions into result codes.
 */
namespace Dralalio
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Odbc;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows.Forms;

    using common_cs;


    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;

    using Microsoft.Reporting.WinForms;

    using Newtonsoft.Json.Linq;

    using Dralalio.ApproveService;
    using Dralalio.Common;
    using Dralalio.Context;
    using Dralalio.UACommonDlg;
    using Dralalio.UACommonUD;




    using UAManagement;
    using UAManagement.FENSAREX;
    using UAManagement.Capture;
    using UAManagement.Helpers;
    using UAManagement.Server;
    using UAManagement.WorkflowManagment;



    public partial class WorkflowManager
    {
        /// <summary>
        /// Extrahiert den für die Fulltextsuche nötigen Text. Dieser Text beinhaltet Index
        /// und Volltext.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="sysContext"></param>
        /// <returns></returns>
        public static string PrepareFulltextForDocument(
            CCapUDDocument doc,
            CSystemContext sysContext)
        {
            // Collects the output in a fixed order: all page lines, then the "IDX:::IDX"
            // separator, then the index pairs, then the method marker.
            StringBuilder allText = new StringBuilder();
            // Zu allererst holt man die Volltext-Dateien aus der Datenbank.
            // Zu beachten gilt es, dass jede Seite einzeln in einer Datei gespeichert ist.
            // Die Überlegung ist nun folgende: lädt man alle Seiten parallel aus der Datenbank
            // (parallele Ausführung von CPage.GetFile()) 
            // 
            ConcurrentBag<string> VolltextDateien = new ConcurrentBag<string>();
            // The "N" format gives 32 hex digits without hyphens, so every call gets its own
            // directory and calls running at the same time never share downloaded files.
            string sTmpDir =
            Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").ToUpper());
            // A freshly generated name normally does not exist yet, so the directory is created
            // here before any page is written into it.
            if (!Directory.Exists(sTmpDir))
            {
                Directory.CreateDirectory(sTmpDir);
            }

            // Pages are fetched on several threads at once, which is why the result list is a
            // ConcurrentBag. A ConcurrentBag does not keep insertion order, so the pages are read
            // later in whatever order the bag yields, not necessarily in document order.
            Parallel.ForEach(doc.ItemCollection, (pageObj) =>
            {

                // Each item of the collection is treated as a CPage. Pages without a FullTextFile
                // add nothing to the text.
                CPage page = pageObj as CPage;
                if (page.FullTextFile != null)
                {
                    // GetFile writes the page's full-text file into the temp directory and returns
                    // its FileInfo. A null result skips the page, so the bag may hold fewer
                    // entries than the document has pages.
                    FileInfo fi = page.FullTextFile.GetFile(sTmpDir);
                    if (fi != null)
                    {
                        VolltextDateien.Add(fi.FullName);
                    }
                }
            });

            // Der Index wird an den Volltext angehängt:

            int progressLevel = 0;
            // The progress range runs from 0 to the number of downloaded files. progressLevel
            // stays 0 when there are no Resources, and the Step and Stop calls below are then
            // skipped as well.
            if (sysContext.Resources != null)
                progressLevel = sysContext.Resources.ProgressInfo.Start(
                   delta: 1,
                   min: 0,
                   max: VolltextDateien.Count,
                   text: $"Bereite Volltext auf",
                   cancelButton: true);

            // This counter only feeds the text shown in the progress step. It is not used to index
            // the files.
            int progressCount = 1;

            foreach (string item in VolltextDateien)
            {
                // The progress step is guarded separately with a null check on ProgressInfo, so a
                // context with Resources but no ProgressInfo still produces the text without a
                // progress display.
                if (sysContext.Resources?.ProgressInfo != null)
                    sysContext.Resources.ProgressInfo.Step(
                        level: progressLevel,
                        step: -1,
                        text: $"Volltext {++progressCount}",
                        cancelButton: true);

                // Reads each file with Encoding.Default, the platform's default encoding, not with
                // an encoding detected from the file.
                StreamReader sr = new StreamReader(item, System.Text.Encoding.Default);
                string s;
                while ((s = sr.ReadLine()) != null)
                {
                    // The check uses Contains, so a line that holds the marker anywhere is dropped
                    // completely, including any text before the marker on that line.
                    if (s.Contains(":::::~~~~~S2D~~~~~:::::"))
                    {
                        // Ende des Textes ist erreicht
                        // Alle Zeilen nach dieser Markierung sind binäre Symboldatein , die hier nicht
                        // von Bedeutung sind.
                        break;
                    }

                    // Doubles backslashes and turns single quotes into underscores, so a line such
                    // as O'Brien\A is stored as °°O_Brien\\A. Index values below get the same
                    // treatment, so the whole string follows one rule.
                    s = s.Replace("\\", "\\\\");
                    s = s.Replace("'", "_");
                    allText.AppendLine("°°" + s);
                }
                // The page marker follows the last line's newline directly. For example, the lines
                // "a" and "b" give °°a, newline, °°b, newline, :::END_PAGE:::. A file whose first
                // line is the marker still adds an empty page marker.
                allText.Append(":::END_PAGE:::");
                sr.Close();
            }

            // Separates the page section from the index section. Everything after this marker is
            // written as "Key: value " pairs.
            allText.Append("IDX:::IDX");
            // Jetzt muss der Index noch hinzugefügt werden.

            // Der Index ist immer auch noch auf alt kodierten Datumsfeldern vorhanden, die bereits im dem Index-Format
            // JJJJMMDD vorliegen, während das Format "JahrkiMCS" wünschenswert wäre.

            // Aus diesem Grund werden die Indexfelder vom Typ Datum jetzt explizit in das neue Format konvertiert:
            UDDocIndex docIndex = new UDDocIndex(sysContext);
            // Loads the document's index into IndexFields. The steps below edit that dictionary in
            // place before it is written out.
            docIndex.LoadFromDB(doc.Guid);

            // Komisches Zeugs hier....
            if (docIndex.IndexFields.ContainsKey("Umsatz"))
            {
                // Only one leading minus is removed, so "-120,50" becomes "120,50". Values without
                // a minus are not changed.
                if (docIndex.IndexFields["Umsatz"].StartsWith("-"))
                {
                    docIndex.IndexFields["Umsatz"] = docIndex.IndexFields["Umsatz"].Substring(1);
                }
            }

            // Alle Indexfelder auflisten
            Dictionary<string, string> maskenFelder =
            GetFieldsFromType(enumMaskenElemente.Index, sysContext);
            // Only names that are mask fields of type Index and are also present in this
            // document's index are candidates for date conversion. Other keys pass through
            // unchanged.
            foreach (KeyValuePair<string, string> item in maskenFelder)
            {
                if (docIndex.IndexFields.ContainsKey(item.Key))
                {
                    // When the helper returns empty or whitespace text, the stored value is kept
                    // as it is. Otherwise the value is replaced by the helper's TTMMJJJJ
                    // rendering.
                    string s =
                    CHelpFunctions.InternDate2ExternDateTTMMJJJJ(docIndex.IndexFields[item.Key]);
                    // Wenn der String NULL ist, dann handelt es sich nicht um ein Datumsfeld.
                    if (!string.IsNullOrWhiteSpace(s)) docIndex.IndexFields[item.Key] = s;
                }
            }



            // Jetzt fügt man nicht nur die Index-Felder sondern auch den Volltext an dieser Stelle ein
            foreach (KeyValuePair<string, string> item in docIndex.IndexFields)
            {
                // Der Volltext ist schon im BLOB enthalten
                if (item.Key.ToUpper() == "VOLLTEXT") continue;
                // Each pair is written as key, colon, space, escaped value and a trailing space.
                // For example, Umsatz with 120,50 gives "Umsatz: 120,50 ". The VOLLTEXT key is
                // skipped in any letter case because of the ToUpper comparison.
                string s = item.Value;
                s = s.Replace("\\", "\\\\");
                s = s.Replace("'", "_");
                allText.Append(item.Key + ": " + s + " ");
            }
            // Hier wird noch die Methode des Fulltext-Algo angegeben.
            // Muss eigentlich nicht sein, aber fehlkonfigurierte Datenbanken 
            // haben hier Lücken und müssen daher zwingend angegeben werden.
            allText.Append(":::FT_V{0}:::" + 1.ToString());
            // Stop is only called when ProgressInfo exists, matching the guard used on the Step
            // calls.
            if (sysContext.Resources?.ProgressInfo != null)
                sysContext.Resources.ProgressInfo.Stop(progressLevel);

            // Runs only after every file has been read and closed, so the downloaded page files
            // are no longer in use when the directory is removed.
            CHelpFunctions.DeleteDirectorySaveWithDelayOnError(sTmpDir);


            // The returned text holds the pages, the IDX separator, the index pairs and the method
            // marker, in that order.
            return allText.ToString();
        }




        /// <summary>
        /// Loads the document row, then its folder row, then its stack row on the given connection.
        /// It builds the search text for that document and inserts it as a new SYS_WF_FULLTEXT row.
        /// Only an exception from the insert is turned into a false result with an error.
        /// Exceptions from the loading steps reach the caller.
        /// </summary>
        private BoolResult PrepareFulltextForWFRecherche(
            string sDocId,
            OdbcConnection con)
        {
            // The result starts as true and is changed only by the catch around the insert.
            var result = new BoolResult(true);
            CDocumentData docData = Document.GetById(sDocId, con);
            FolderInfo folder = Folder.GetById(docData.MAPPEN_ID, con);
            StapelInfo stack = Stapel.GetById(folder.STAPEL_ID, con);
            // This manager is set as the PARENT of the rebuilt stack data. The fixed string and
            // the UD module are passed as they stand.
            var _sysManager = new CSystemStackManager(_sysContext, @"5973916284575656", UniarchModul.UD);
            // Copies the stack row field by field into CStackData, because CStack is constructed
            // from that type and not from StapelInfo.
            var infoData = new CStackData();
            infoData.ART = stack.ART;
            infoData.BESCHREIBUNG = stack.BESCHREIBUNG;
            infoData.BETRIEBNR = stack.BETRIEBNR;
            infoData.BUPERIODE = stack.BUPERIODE;
            infoData.ERSTELLER = stack.ERSTELLER;
            infoData.ERSTELLT = stack.ERSTELLT;
            infoData.ID = stack.ID;
            infoData.KANZLEI = stack.KANZLEI;
            infoData.LO_ID = stack.LO_ID;
            infoData.MANDNR = stack.MANDNR;
            infoData.MODUL = stack.MODUL;
            infoData.NAME = stack.NAME;
            infoData.PARENT = _sysManager;
            infoData.POS = stack.POS;
            infoData.USER_ID = stack.USER_ID;

            // Unterbau um das ganze Generisch zu bekommen.
            var _archStack = new CStack(infoData);

            // Reloads the folder's contents from the database. The document is then picked by
            // comparing each item's Guid with sDocId. FirstOrDefault yields null when no item
            // matches.
            CFolder dmsFolder = _archStack.ReloadFolderFromDB(folder.ID);
            CCapUDDocument doc =
                dmsFolder.ItemCollection.Where(
                c => (c as CCapUDDocument).Guid == sDocId).FirstOrDefault() as CCapUDDocument;

            // Uses this instance's system context, so the temp files and the progress display
            // belong to it.
            string fulltext = PrepareFulltextForDocument(doc, _sysContext);

            // The ODBC placeholders are positional. DOC_ID is bound first and VOLLTEXT second,
            // which matches the order of the two question marks.
            OdbcCommand cmd = new OdbcCommand("", con);
            cmd.CommandText = "INSERT INTO SYS_WF_FULLTEXT(DOC_ID, VOLLTEXT) VALUES(?,?)";
            cmd.Parameters.AddWithValue("", sDocId);
            // Binds the text as OdbcType.Text with size 0, which is the type used for the long
            // value here.
            cmd.Parameters.Add("VOLLTEXT", OdbcType.Text, 0, "VOLLTEXT");
            cmd.Parameters["VOLLTEXT"].Direction = ParameterDirection.Input;
            cmd.Parameters["VOLLTEXT"].Value = fulltext;
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result.Result = false;
                result.Error = new CManageError("Fehler beim Hinzufügen des Volltextes in die Tabelle SYS_WF_FULLTEXT");
            }

            return result;
        }



        /// <summary>
        /// Liefert die Namen aller Felder des angegebenen Maskenelement-Typs.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sysContext"></param>
        /// <returns></returns>
        private static Dictionary<string, string> GetFieldsFromType(enumMaskenElemente type, CSystemContext sysContext)
        {
            // Uses its own connection built from the ConnStrUD connection string. It is opened and
            // disposed here, independent of any connection the caller holds.
            Dictionary<string, string> dictResult = new Dictionary<string, string>();

            using (OdbcConnection connection = new OdbcConnection(sysContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();
                OdbcCommand cmd = new OdbcCommand("", connection);
                // ART is compared with the numeric value of the enum, so the enum values must
                // match the codes stored in FELDER.
                cmd.CommandText = "select distinct NAME from FELDER  where ART=?";
                cmd.Parameters.AddWithValue("", (int)type);
                using (OdbcDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Key and value are both the field name. DISTINCT in the query keeps Add
                        // from receiving the same key twice.
                        dictResult.Add(reader["NAME"].ToString(), reader["NAME"].ToString());
                    }
                }
            }

            return dictResult;
        }


        /// <summary>
        /// Maps each workflow error code to a German message. NONE yields an empty string.
        /// UNKNOWN_ERROR, SERVICE_TIMEOUT_EXCEPTION and any code not listed all give "Undefinierter
        /// Fehler".
        /// </summary>
        public static string GetWorkflowErrorString(StartWorkflowResult.WorkflowError workflowError)
        {
            string result = string.Empty;
            switch (workflowError)
            {
                case StartWorkflowResult.WorkflowError.DB_OPEN:
                    result = "Fehler beim Öffnen der Datenbank";
                    break;

                case StartWorkflowResult.WorkflowError.TEMPLATE_ERROR:
                    result = "Die Template konnte nicht gelesen werden.";
                    break;

                case StartWorkflowResult.WorkflowError.TEMPLATE_DEFINITION_ERROR:
                    result = "Die Template ist fehlerhaft.";
                    break;

                case StartWorkflowResult.WorkflowError.NONE:
                    break;

                case StartWorkflowResult.WorkflowError.LOAD_INDEX:
                    result = "Fehler beim Laden der Indexdaten";
                    break;

                case StartWorkflowResult.WorkflowError.LOAD_XAML:
                    result = "Fehler beim Laden der Workflowdefinition";
                    break;

                case StartWorkflowResult.WorkflowError.INSERT_SPLITS:
                    result = "Fehler bei der Übernahme der Aufteilungsbuchung";
                    break;

                case StartWorkflowResult.WorkflowError.PERSIST:
                    result = "Fehler beim Starten/Persistieren des Workflows";
                    break;

                case StartWorkflowResult.WorkflowError.CANCELD:
                    result = "Prozess wurde vom Benutzer abgebrochen";
                    break;

                case StartWorkflowResult.WorkflowError.JOBSTORE:
                    result = "Fehler beim Hinzufügen des Workflows in die Datenbank";
                    break;

                case StartWorkflowResult.WorkflowError.KONTO_NOT_ASSIGNED:
                    result = "Konto ist nicht zugewiesen";
                    break;

                case StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED:
                    result = "Workflow nicht zugewiesen";
                    break;

                case StartWorkflowResult.WorkflowError.DOCUMENT_DATA_:
                    result = "Fehler beim Laden der Dokumentendaten";
                    break;

                case StartWorkflowResult.WorkflowError.UPDATE_DOC_CONTAINER:
                    result = "Fehler beim Aktualisieren des Dokumenten-Containers";
                    break;

                case StartWorkflowResult.WorkflowError.BUILD_WORKFLOW_CONTAINER:
                    result = "Fehler beim Erstellen des Workflow-Containers";
                    break;

                case StartWorkflowResult.WorkflowError.LOAD_WORKFLOW:
                    result = "Fehler beim Laden des Workflows";
                    break;

                case StartWorkflowResult.WorkflowError.SHUTDOWN_PROGRESS:
                    result = "WorkflowServer wird heruntergefahren.";
                    break;

                case StartWorkflowResult.WorkflowError.SERVER_NOT_AVAILABLE:
                    result = "WorkflowServer ist nicht im Zugriff.";
                    break;

                case StartWorkflowResult.WorkflowError.UNKNOWN_ERROR:
                    result = "Undefinierter Fehler";
                    break;

                case StartWorkflowResult.WorkflowError.SERVICE_TIMEOUT_EXCEPTION:
                    result = "Undefinierter Fehler";
                    break;
                case StartWorkflowResult.WorkflowError.DEACTIVATED:
                    result = "Workflow ist deaktiviert";
                    break;

                case StartWorkflowResult.WorkflowError.CONTAINS_NOT_COMPATIBLE_FILES:
                    result = "Workflow-Container beinhaltet nicht kompatible Dokumente";
                    break;

                case StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET:
                    result = "Gruppenabhängiger Workflow mit nicht gesetzter Gruppe";
                    break;
                case StartWorkflowResult.WorkflowError.GROUP_BASED_DIFFERENT_MULTISELECT:
                    result = "Verschiedene Gruppenabhängige Workflows sind in einer Mehrfachselektierung von Kontoabhängigen Workflows nicht zulässig.";
                    break;

                default:
                    result = "Undefinierter Fehler";
                    break;
            }
            return result;
        }



        /// <summary>
        /// Picks the standard workflow configured for the module and checks it on the approve
        /// service. It may show a modal dialog for the note. Failures return early, with Result set
        /// to the matching WFInfoResult.
        /// </summary>
        public WorkflowInfoResult GetStandardWorkflowInfo(UniarchModul modul, string sDefaultAnmerkung = "")
        {
            StdWorkflowInfo stdWorkfloInfo = null;

            WorkflowInfoResult result = new WorkflowInfoResult();

            CWFInfo approveServerConfig = null;
            WorkflowManager wfm = new WorkflowManager(_sysContext);

            // Only UD and UC have a standard workflow. Any other module leaves stdWorkfloInfo null
            // and ends with STD_NOT_PRESENT.
            if (modul == UniarchModul.UD)
                stdWorkfloInfo = _sysContext.Data.StdWorkflowUD;
            else if (modul == UniarchModul.UC)
                stdWorkfloInfo = _sysContext.Data.StdWorkflowUC;

            // Ohne Konfiguration ist hier eh kein Leben.
            if (stdWorkfloInfo == null)
            {
                result.Result = WorkflowInfoResult.WFInfoResult.STD_NOT_PRESENT;
                return result;
            }

            // Anmerkung and WFNAME are set before any service call, so they are also filled on the
            // failure results returned below.
            result.Anmerkung = sDefaultAnmerkung;
            result.WFNAME = stdWorkfloInfo.WorkflowName;


            if (approveServerConfig == null)
            {
                IApproveService service = null;
                try
                {
                    // Any exception while obtaining the service ends the method with
                    // WFSERVER_UNAVAILABLE.
                    service = GetApproveService();
                    // Wenn dieser aufruf fehlschlägt, bietet sich auch kein Workflow mehr an.
                }
                catch
                {
                    result.Result = WorkflowInfoResult.WFInfoResult.WFSERVER_UNAVAILABLE;
                    return result;
                }
                try
                {
                    // IsAlive is only used to detect reachability. An exception gives
                    // WFSERVER_UNAVAILABLE, while its return value is not inspected.
                    service.IsAlive();
                }
                catch (Exception)
                {
                    result.Result = WorkflowInfoResult.WFInfoResult.WFSERVER_UNAVAILABLE;
                    return result;
                }

                try
                {

                    // Looks up the latest revision by workflow name. A missing workflow gives
                    // WF_NOT_EXISTS and an inactive one gives DEACTIVATED.
                    ApproveService.WFPoolItemInfoExt wfInfo = service.GetLastRevisionsFromName(stdWorkfloInfo.WorkflowName);
                    if (wfInfo == null)
                    {
                        result.Result = WorkflowInfoResult.WFInfoResult.WF_NOT_EXISTS;
                        return result;
                    }

                    if (wfInfo.INACTIV)
                    {
                        result.Result = WorkflowInfoResult.WFInfoResult.DEACTIVATED;
                        return result;
                    }

                    // Workflow (Std.) muss Anmerkungen anzeigen.
                    if (stdWorkfloInfo.EnableNotes)
                    {
                        // The dialog starts with the default note. Only OK replaces
                        // result.Anmerkung, so cancelling keeps the default.
                        DlgWFAnmerkungen dlgWFAnmerkung = new DlgWFAnmerkungen(sDefaultAnmerkung, "Workflow Anmerkung");
                        if (dlgWFAnmerkung.ShowDialog() == DialogResult.OK)
                        {
                            result.Anmerkung = dlgWFAnmerkung.Anmerkung;
                        }
                    }

                    Disconnect(service);
                }
                catch (Exception)
                {
                    // Covers the lookup, the dialog and Disconnect, so an exception from any of
                    // them reports COMMUNICATON_ERROR.
                    result.Result = WorkflowInfoResult.WFInfoResult.COMMUNICATON_ERROR;
                    return result;
                }
            }

            // On the success path Result is never assigned here, so it keeps the initial value
            // given by WorkflowInfoResult.
            return result;
        }

        /// <summary>
        /// Returns the service's answer to the delete request, or false when any step throws.
        /// </summary>
        public bool JobDelete(string sWorkflowId)
        {
            bool bResult = false;
            IApproveService service = null;

            try
            {
                // If GetApproveService throws, service stays null. The call below then throws, is
                // caught, and the method returns false.
                service = GetApproveService();
            }
            catch
            {
                // nichts machen
            }
            try
            {
                bResult = service.JobDelete(sWorkflowId);

                Disconnect(service);
            }
            catch (Exception)
            {
                return bResult;
            }

            return bResult;

        }


        /// <summary>
        /// Returns UNKNOWN when no service can be obtained. It returns
        /// WORKFLOWSERVER_NOT_ACCESSABLE when the kill call or Disconnect throws, and otherwise the
        /// value from the service.
        /// </summary>
        public KillRunningInstanceResult KillRunningInstance(string sWorkflowId, string sKuerzel)
        {
            var result = KillRunningInstanceResult.UNKNOWN;
            IApproveService service = null;

            try
            {
                service = GetApproveService();
            }
            catch
            {
                return KillRunningInstanceResult.UNKNOWN;
            }

            try
            {
                //Kuerzel vom Anwender der den Abruf tätigt
                result = service.KillRunningInstance(sWorkflowId, sKuerzel);

                Disconnect(service);
            }
            catch (Exception)
            {
                result = KillRunningInstanceResult.WORKFLOWSERVER_NOT_ACCESSABLE;
            }

            return result;
        }
        /**
                 *  Update Werte für den WF Service
                 *  Platzhalter:
                 *      -10: Der Aufrufer kann den WorkflowServer nicht erreichen
                 *      -11: Der WF-Service hat eine Exception geworfen
                 * *  */
        public int UpdateJob(string sWorkflowId, Dictionary<string, object> dic)
        {
            // The service's own return value is passed through unchanged when both the call and
            // Disconnect succeed.
            int resUpdatJob = 0;
            IApproveService service = null;
            try
            {
                service = GetApproveService();
            }
            catch
            {
                return -10;  // kann den WF-Server nicht erreichen (nicht vorhanden ?)
            }

            try
            {
                resUpdatJob = service.UpdateJob(sWorkflowId, dic);

                // Disconnect is inside the same try block, so an exception from it also returns
                // -11, even after the service's UpdateJob call has returned.
                Disconnect(service);
            }
            catch (Exception)
            {
                return -11; // "Fehler im WorkflowService aufgetreten";
            }

            return resUpdatJob;
        }

        /// <summary>
        /// Moves the result of a fetched workflow into stack sStackId. If sFolderId is empty, the
        /// whole source folder is moved. Otherwise the source folder's document is moved into
        /// sFolderId and the source folder is deleted. Afterwards the job row is deleted and the
        /// tracking rows are moved to the archive tables.
        /// </summary>
        public BoolResult InsertToStack(
            string sWfInstanceId,
            string sStackId,
            string sFolderId,
            string sKuerzel,
            OdbcConnection con)
        {
            // Opens the caller's connection only when it is closed. It is left open for the caller
            // afterwards.
            if (con.State == ConnectionState.Closed) con.Open();
            var result = new BoolResult();

            OdbcCommand cmdRead = new OdbcCommand("", con);
            OdbcDataReader reader = null;
            string sFolderSource = string.Empty;
            // The default server type is only used if the job row is missing. In that case
            // sFolderSource stays empty and the method returns before the type matters.
            WCFServerType serverType = WCFServerType.WCFApproveServer;

            // The stack row supplies MANDNR, KANZLEI and BETRIEBNR for the tenant context built
            // during automatic archiving.
            StapelInfo stapel = Stapel.GetById(sStackId, con);

            cmdRead.CommandText = "select * from SYS_DMS_JOBS where ID=?";
            cmdRead.Parameters.AddWithValue("", sWfInstanceId);
            reader = cmdRead.ExecuteReader();
            // Only the first matching job row is read.
            if (reader.Read())
            {
                sFolderSource = reader["FOLDERID"].ToString();
                // The column value is unboxed and cast to WCFServerType. This works only if the
                // database returns a value that unboxes to the enum's underlying integer type.
                serverType = (WCFServerType)reader["SERVERTYP"];
            }
            // The reader is closed before the connection is used for other commands.
            if ((reader != null) && (reader.IsClosed == false)) reader.Close();
            if (string.IsNullOrEmpty(sFolderSource) == true)
            {
                result.Result = false;
                result.Error = new CManageError("MappenId des Workflows konnte nicht ermittelt werden.");
                return result;
            }



            // Only workflow-server (WCFApproveServer) jobs get a history entry and archiving. Other
            // server types go straight to the move.
            if (serverType == WCFServerType.WCFApproveServer)
            {
                // Clientversand über den Archivserver
                try
                {
                    // Falls back to the raw short name when the user lookup returns null or
                    // reports an error.
                    string sKuerzelText = sKuerzel;
                    UserInfo uinfo = User.GetById(sKuerzel, con);
                    if ((uinfo != null) && (uinfo.Error == null))
                        sKuerzelText = uinfo.CombinedUserString;

                    // Any exception from the user lookup or the history write is swallowed, so a
                    // failed history entry never stops the fetch.
                    WriteDmsHistoryEntry(sWfInstanceId, $"Workflow wurde von Benutzer {sKuerzelText} abgeholt", sKuerzel,
                        WorkflowProcessType.WFFetched, con);
                }
                catch (Exception)
                {
                }

                // Workflow-Infoinformation des archivierten Jobs laden
                CWFInstanceInfo wfInstanceInfo = null;
                // May return null. This is checked after the optional archiving block, which
                // already skips its work on null.
                wfInstanceInfo = GetWFInstanceInfo(sWfInstanceId, con);

                #region "Fetching Optionen"

                // ARCHIVEONFETCHWORKFLOW
                if (_sysContext.Data.ArchiveOnFetchWorkflow)
                {
                    if (wfInstanceInfo != null)
                    {
                        // The instance's source module decides which system stack is loaded and
                        // archived into.
                        UniarchModul wfModul = (UniarchModul)wfInstanceInfo.SourceModul;

                        CSystemStackManager sysManager = new CSystemStackManager(_sysContext, @"5973916284575656", wfModul);
                        CStack systemStack = sysManager.GetSystemStack(false);
                        systemStack.IsStructLoaded = true;   // WICHTIG !!!
                        sysManager.Add(systemStack, true);
                        // The system stack is registered with the manager and made its active
                        // stack before the folder is loaded from it.
                        sysManager.ActiveStackUid = systemStack.Guid;

                        // Generisch Ordner laden
                        CFolder dmsFolder = systemStack.ReloadFolderFromDB(wfInstanceInfo.FolderID);
                        if (dmsFolder != null)
                        {
                            // Der MandantenContext innerhalb des Ordners ist nach dem Laden des Ordner noch nicht gesetzt.
                            // Aus diesem Grund muss der Context im Ordner hier neu gesetzt werden, denn das Automatische Archivieren
                            // benötigt an dieser Stelle diesen Mandanten-Info.
                            CMandantContext mContext = new CMandantContext();
                            // Builds the tenant context from the target stack's MANDNR, KANZLEI
                            // and BETRIEBNR, not from the source folder.
                            mContext.BuildDataContext(_sysContext, sysManager.UserContext, stapel.MANDNR, stapel.KANZLEI, stapel.BETRIEBNR);
                            dmsFolder.MandantContext = mContext;

                            CCapUDDocument doc = null;
                            if (dmsFolder.ItemCollection.Count > 0)
                            {
                                // Only the first document in the folder is archived automatically.
                                doc = dmsFolder.ItemCollection[0] as CCapUDDocument;
                                CCapUDDocument.ArchivierenInternResult archRes = CCapUDDocument.ArchivierenInternResult.UNKNOWN_ERROR;
                                // Hides the archiving progress window. The finally block below
                                // sets the flag back to true whatever its value was before.
                                sysManager.UserContext.Data.SystemContext.Resources.ProgressInfo.ShowProgress = false;   // kein Fenster für Archivieren anzeigen
                                try
                                {
                                    archRes = doc.AutoArchiveIntern("SYSTEM:WORKFLOWS:UNGEBUNDEN");
                                    // The new archive id is copied into WF_END_ARCHIVID right
                                    // after a successful AutoArchiveIntern call.
                                    doc.WF_END_ARCHIVID = doc.ArchivID; // archivierte DocID setzen, damit im WF reported werden kann
                                }
                                catch (Exception)
                                {
                                    // Rethrows, so an archiving exception leaves InsertToStack
                                    // before the job row, the folder or the tracking data are
                                    // changed.
                                    throw;
                                }
                                finally
                                {
                                    sysManager.UserContext.Data.SystemContext.Resources.ProgressInfo.ShowProgress = true;   // wieder für normales Archivieren auf TRUE setzen, da Singleton
                                }
                                // OK and OK_KEINE_DMS_AKTION_GEWUENSCHT both count as success. Any other result
                                // shows an error box, but the fetch continues.
                                if ((archRes != CCapUDDocument.ArchivierenInternResult.OK) &&
                                (archRes != CCapUDDocument.ArchivierenInternResult.OK_KEINE_DMS_AKTION_GEWUENSCHT))
                                {
                                    // Im Moment nur eine Warnung, dass etwas schief gelaufen ist
                                    _sysContext.Resources.MessageBox.ShowError(
                                        $"Es ist ein Fehler beim automatischen Archivieren aufgetreten.\n\nDetails : {archRes.ToString()}",
                                        "Automatisches Archivieren");
                                }
                            }
                        }
                    }
                }

                #endregion "Fetching Optionen"

                // Without the instance info the workflow cannot be archived, so the fetch ends
                // before the job row or the folder is touched.
                if (wfInstanceInfo == null)
                {
                    result.Result = false;
                    result.Error = new CManageError("Workflow-Informationen konnten nicht ermittelt werden.");
                    return result;
                }

                // The third argument true marks this as an additional fetch. A non-null error
                // returns that result directly, before anything is moved.
                BoolResult archivBoolResult = wfInstanceInfo.Archivieren(sKuerzel, con, true);  // Bool true = AdditionalFetch = Aufruf mit/ohne Archivieren

                if (archivBoolResult.Error != null) return archivBoolResult;
            }

            // Takes the ID of a SYS_DMS_HEFT row in the source folder. It is empty when the folder
            // has no such row, and it is used both as the document to move and for the archive
            // lookup.
            string sFolderIdDestination = GetHeftIdFromStandardContainer(sFolderSource, con);

            // Falls man nicht dokumentbezogen holt, sondern auf Ordnerebene
            if (string.IsNullOrWhiteSpace(sFolderId))
            {
                sFolderId = sFolderSource;

                // MaxPosition des Ordners in der Zielakte holen
                int iMaxPosFolder = GetMaxPositionFromFolders(sStackId, con);

                cmdRead.Parameters.Clear();
                cmdRead.CommandText = "UPDATE SYS_MAPPEN SET STAPEL_ID = ?, POS = ? WHERE ID = ?";
                cmdRead.Parameters.AddWithValue("", sStackId);
                cmdRead.Parameters.AddWithValue("", iMaxPosFolder);
                cmdRead.Parameters.AddWithValue("", sFolderId);
                int records = 0;
                try
                {
                    // The number of changed rows is not checked here. Only an exception makes the
                    // result false.
                    records = cmdRead.ExecuteNonQuery();
                }
                catch (Exception)
                {
                    result.Result = false;
                    return result;
                }
            }
            else
            {
                // The document is placed after the last document of the target folder. An empty
                // folder gives position 1.
                int iMaxPosDoc = GetMaxPositionFromDocumentInFolder(sFolderId, con);

                cmdRead.Parameters.Clear();
                cmdRead.CommandText = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID = ?, POS = ? WHERE ID = ?";
                cmdRead.Parameters.AddWithValue("", sFolderId);
                cmdRead.Parameters.AddWithValue("", iMaxPosDoc);
                cmdRead.Parameters.AddWithValue("", sFolderIdDestination);
                int records = cmdRead.ExecuteNonQuery();

                // When no row was updated, the method returns before deleting the source folder,
                // so the source folder stays in place.
                if (records == 0)
                {
                    result.Result = false;
                    return result;
                }

                cmdRead.Parameters.Clear();
                cmdRead.CommandText = "delete from SYS_MAPPEN  WHERE ID = ?";
                cmdRead.Parameters.AddWithValue("", sFolderSource);
                // Deletes only the SYS_MAPPEN row of the emptied source folder. The number of
                // deleted rows is not checked.
                cmdRead.ExecuteNonQuery();
            }

            try
            {
                // sFolderId is the moved source folder or the target folder, depending on the
                // branch taken. Any exception from filling defaults is ignored.
                CompleteIndexFieldsWithDefaults(sFolderId, con);
            }
            catch (Exception)
            {
                // Nur ignorieren. Einfach weiter machen.
            }

            cmdRead.Parameters.Clear();
            cmdRead.CommandText = "DELETE FROM SYS_DMS_JOBS WHERE ID = ?";
            cmdRead.Parameters.AddWithValue("", sWfInstanceId);

            try
            {
                // If this delete fails, the result is false, but the move done above is not undone
                // by this method.
                cmdRead.ExecuteNonQuery();
            }
            catch (Exception)
            {
                result.Result = false;
                return result;
            }

            // Falls back to the document's own ID when it has no ARCHIVID. The tracking rows then
            // carry that ID as DOC_ID.
            var sArchiveRefid = GetArchivIdFromDocId(sFolderIdDestination, con);

            // The tracking tables are reached through a separate connection built from
            // ConnStrUADMS, not through the caller's connection.
            using (OdbcConnection tempCon = new OdbcConnection(_sysContext.Data.DBContext.ConnStrUADMS))
            {
                tempCon.Open();

                #region "Befördern der Trackingdaten in das Archiv"

                // The first placeholder fills DOC_ID in the select list with the archive id. The
                // second placeholder selects the workflow instance. The values are bound in that
                // order.
                cmdRead = new OdbcCommand("", tempCon);
                cmdRead.CommandText = "insert into SYS_ARC_TRACKING_RECORDS(WF_INSTANCE_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, WF_ID, DOC_ID)\r\n" +
                    "(\r\n" +
                    "\tselect WF_INSTANCE_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, WF_ID, ? from SYS_TRACKING_RECORDS\r\n" +
                    "\twhere WF_INSTANCE_ID =?\r\n" +
                    ")";
                cmdRead.Parameters.AddWithValue("", sArchiveRefid);
                cmdRead.Parameters.AddWithValue("", sWfInstanceId);
                cmdRead.ExecuteNonQuery();

                cmdRead = new OdbcCommand("", tempCon);
                cmdRead.CommandText = "insert into SYS_ARC_TRACKING_RECORD_VALUES(WF_INSTANCE_ID, DOC_ID, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE)\r\n" +
                    "(\r\n" +
                    "\tselect WF_INSTANCE_ID, ?, ACTIVITY_ID, RECORD_NUMBER, ACTIVITY_NAME, ERSTELLT, VAR_NAME, VAR_VALUE   from SYS_TRACKING_RECORD_VALUES\r\n" +
                    "\twhere WF_INSTANCE_ID =?\t\r\n" +
                    ")";
                cmdRead.Parameters.AddWithValue("", sArchiveRefid);
                cmdRead.Parameters.AddWithValue("", sWfInstanceId);
                cmdRead.ExecuteNonQuery();

                // The live tracking rows are deleted only after both copies have run. If a copy
                // throws, the exception leaves the method before these deletes, and the rows stay
                // in the live tables.
                cmdRead = new OdbcCommand("", tempCon);
                cmdRead.CommandText = "delete from SYS_TRACKING_RECORDS where WF_INSTANCE_ID=?";
                cmdRead.Parameters.AddWithValue("", sWfInstanceId);
                cmdRead.ExecuteNonQuery();

                cmdRead = new OdbcCommand("", tempCon);
                cmdRead.CommandText = "delete from SYS_TRACKING_RECORD_VALUES where WF_INSTANCE_ID=?";
                cmdRead.Parameters.AddWithValue("", sWfInstanceId);
                cmdRead.ExecuteNonQuery();

                #endregion
            }

            // Reached only after the job row was deleted and the tracking rows were moved.
            result.Result = true;
            return result;
        }


        /// <summary>
        /// Returns MAX(POS)+1 for the folders in the stack. MAX returns NULL for an empty stack, so
        /// the int cast throws and the result is 1. The same fallback applies to any value that is
        /// not an Int32.
        /// </summary>
        private int GetMaxPositionFromFolders(string sStackId, OdbcConnection con)
        {
            OdbcCommand cmdRead = new OdbcCommand("", con);
            cmdRead.CommandText = "SELECT MAX(POS) AS LASTPOS FROM SYS_MAPPEN WHERE STAPEL_ID = ?";
            cmdRead.Parameters.Clear();
            cmdRead.Parameters.AddWithValue("", sStackId);
            OdbcDataReader reader = cmdRead.ExecuteReader();
            int iMaxPosFolder = 1;
            if (reader.Read())
            {
                try
                {
                    iMaxPosFolder = ((int)reader["LASTPOS"]) + 1;
                }
                catch (Exception)
                {
                    iMaxPosFolder = 1;
                }
            }
            if ((reader != null) && (reader.IsClosed == false)) reader.Close();
            return iMaxPosFolder;
        }
        /// <summary>
        /// Same rule for documents within a folder. For example, a highest POS of 7 gives 8, and no
        /// documents gives 1.
        /// </summary>
        private int GetMaxPositionFromDocumentInFolder(string sFolderId, OdbcConnection con)
        {
            OdbcCommand cmdRead = new OdbcCommand("", con);
            cmdRead.CommandText = "SELECT MAX(POS) AS LASTPOS FROM SYS_DMS_HEFT WHERE MAPPEN_ID = ?";
            cmdRead.Parameters.Clear();
            cmdRead.Parameters.AddWithValue("", sFolderId);
            OdbcDataReader reader = cmdRead.ExecuteReader();
            int iMaxPosDoc = 1;
            if (reader.Read())
            {
                try
                {
                    iMaxPosDoc = ((int)reader["LASTPOS"]) + 1;
                }
                catch (Exception)
                {
                    iMaxPosDoc = 1;
                }
            }
            if ((reader != null) && (reader.IsClosed == false)) reader.Close();
            return iMaxPosDoc;
        }

        /// <summary>
        /// Returns the ID of the first row the database yields for the folder. The query has no
        /// ORDER BY, so the row chosen is not fixed when there are several. The result is an empty
        /// string when there is no row, and null only if reading the column throws.
        /// </summary>
        private string GetHeftIdFromStandardContainer(string sFolderId, OdbcConnection con)
        {
            OdbcCommand cmdRead = new OdbcCommand("", con);
            cmdRead.CommandText = "SELECT ID FROM SYS_DMS_HEFT WHERE MAPPEN_ID = ?";
            cmdRead.Parameters.Clear();
            cmdRead.Parameters.AddWithValue("", sFolderId);
            OdbcDataReader reader = cmdRead.ExecuteReader();
            string sFolderIdDestination = "";
            if (reader.Read())
            {
                try
                {
                    sFolderIdDestination = reader["ID"].ToString();
                }
                catch (Exception)
                {
                    sFolderIdDestination = null;
                }
            }
            if ((reader != null) && (reader.IsClosed == false)) reader.Close();
            return sFolderIdDestination;
        }

        /// <summary>
        /// Returns the document's ARCHIVID. A missing row, a null, an empty or a whitespace value
        /// falls back to sDocId. For example, an empty ARCHIVID for document X returns X.
        /// </summary>
        private string GetArchivIdFromDocId(string sDocId, OdbcConnection con)
        {
            OdbcCommand cmdRead = new OdbcCommand("", con);
            cmdRead.CommandText = "SELECT ARCHIVID FROM SYS_DMS_HEFT WHERE ID = ?";
            cmdRead.Parameters.Clear();
            cmdRead.Parameters.AddWithValue("", sDocId);
            OdbcDataReader reader = cmdRead.ExecuteReader();
            string sArciveId = "";
            if (reader.Read())
            {
                try
                {
                    sArciveId = reader["ARCHIVID"].ToString();
                }
                catch (Exception)
                {
                    sArciveId = null;
                }
            }
            if (string.IsNullOrWhiteSpace(sArciveId)) sArciveId = sDocId;
            if ((reader != null) && (reader.IsClosed == false)) reader.Close();

            return sArciveId;
        }
    }
}
