/*
 * Starts an approval workflow instance for one archived document and reports the outcome as an
 * error code in a StartWorkflowResult rather than by throwing. The document's index values are
 * mapped onto the argument types declared by the data template of the workflow pool entry. The
 * XAML activity named by that entry is loaded into a WorkflowApplication, and a new approval
 * folder is created in the web system stack with the document moved into it. Split rows, a
 * full-text block built from pages and index fields, and a job row are written before the instance
 * runs. One ODBC connection is opened, closed and reopened across these steps, and the start runs
 * inside a shutdown ticket and a per-instance lock until the instance first unloads or aborts.
 */
#region System Usings
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Runtime.DurableInstancing;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
#endregion

#region WELTADOR Usings
using WELTADOR.ServiceBase;
#endregion

#region System Usings
using System.Activities;
using System.Activities.DurableInstancing;
#endregion

#region DLL Usings
using ActivityLib.Extensions;
using ApprovePoolManagerService;
using common_cs;
using common_cs.WFJobManagment;
using Dralalio;
using UnArServiceLib;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.DB.dSBewegungsDataSetTableAdapters;
using UAddIn.Common;
using UAddIn.UAddIn;
using DralaLio.ParaManagement;
using DralaLio.ParaManagement.Types;
using DralaLio.ReplDB;
using UAManagement.Fibu;
using UAManagement.FENSAREX;
using UAManagement.Helpers;
using UAManagement.SystemClasses;
using UAManagement.WorkflowManagment;
using Dralalio.UACommonUD;
using Types;
using UnArUIProblemsManagement;
using UAManagement.KpaManagement;
using UAServiceDS.FENSAREXTableAdapters;
using UAManagement.Logging;
#endregion

namespace ApproveService
{
    public partial class ApproveService : IApproveService, IUniarchServiceBase, IDisposable
    {
        #region IApproveService Members

        /// <summary>
        /// Each handled failure sets Error to the code of the failing step and returns at once, so
        /// later steps are skipped; the DocId set at the start travels with every result. WFID
        /// receives the instance id only on the final success path, and Guid.Empty on the shutdown
        /// return. Passing nMandNr -1 with nKanzlei 0 and nBetriebNr 0 skips the target-ARO check
        /// on the index. nSourceModul is stored both on the workflow data and in the job row.
        /// </summary>
        private StartWorkflowResult StartWorkflowFromId(int nMandNr,
                                                        int nKanzlei,
                                                        int nBetriebNr,
                                                        int nSourceModul,
                                                        string sAbsender,
                                                        string sAbsenderEmail,
                                                        string sDocId,
                                                        string sWorkflowID,
                                                        string sAnmerkung,
                                                        string sExternUserID,
                                                        string sExternUsername,
                                                        string sExternEMail)
        {
            PrintInfo(new StackTrace(), $"MandNr: {nMandNr}",
                                        $"Kanzlei: {nKanzlei}",
                                        $"BetriebNr: {nBetriebNr}");
            // DocId is filled in before any check so that every early return, including the
            // shutdown case, still tells the caller which document it concerns.
            var oRes = new StartWorkflowResult
            {
                DocId = sDocId
            };

            // A null ticket is treated as shutdown in progress and answered with SHUTDOWN_PROGRESS
            // and an empty WFID. Because the ticket sits in a using block, it is disposed on every
            // return path below, so all the work of this method happens while it is held.
            using (CriticalSectionManager.Ticket oTicket = _shutDownCriticalSections.TryEnter())
            {
                if (oTicket == null)
                {
                    oRes.Error = StartWorkflowResult.WorkflowError.SHUTDOWN_PROGRESS;
                    oRes.WFID = Guid.Empty;
                    return oRes;
                }
                // Filled from the template fields by name and handed to CWFData later;
                // Dictionary.Add throws on a second field with the same name, and that exception
                // is not caught in this method.
                var dataFields = new Dictionary<string, CWFDataField>();

                // The same connection object is closed after the pool lookup and reopened on
                // demand several times below; each reopen checks State first because Open on an
                // already open connection throws.
                var odbcConnection = new OdbcConnection(this._sysContext.Data.DBContext.ConnStrUD);

                try
                {
                    // Any failure to open is reported as DB_OPEN before anything is read or
                    // written.
                    odbcConnection.Open();
                }
                catch (Exception exC3FromDoc)
                {
                    oRes.Error = StartWorkflowResult.WorkflowError.DB_OPEN;
                    return oRes;
                }

                var xaml = string.Empty;

                var sSource = GetSourceStackFromDocId(sDocId, odbcConnection);

                var odbcCommand = new OdbcCommand("", odbcConnection);
                // Reads the workflow pool entry for the requested id, and only the first row is
                // used. If no row matches, the template id, XAML file name, instance id and name
                // all stay empty strings and processing continues with them.
                odbcCommand.CommandText = "SELECT * FROM WFPOOL WHERE SYS_ID = ?";
                odbcCommand.Parameters.AddWithValue("", sWorkflowID);
                OdbcDataReader datareader = odbcCommand.ExecuteReader();

                string sTempl = string.Empty;
                string sInstance = string.Empty;
                string sName = string.Empty;

                if (datareader.Read())
                {
                    sTempl = datareader["TEMPLATE_ID"].ToString();
                    xaml = datareader["XAML"].ToString();
                    sInstance = datareader["SYS_ID"].ToString();
                    sName = datareader["NAME"].ToString();
                }

                // Reader and connection are closed before the template and index loads, which work
                // through _sysContext rather than this connection; the connection is reopened only
                // when a later step needs it.
                if (!datareader.IsClosed)
                {
                    datareader.Close();
                }

                if (odbcConnection.State == System.Data.ConnectionState.Open)
                {
                    odbcConnection.Close();
                }

                // The template is identified by the TEMPLATE_ID of the pool row. LoadFromDB runs
                // before LoadFieldsFromDB, and an exception from either maps to TEMPLATE_ERROR.
                var oTemplate = new CWFDataTemplate(_sysContext, sTempl);

                try
                {
                    oTemplate.LoadFromDB();
                    oTemplate.LoadFieldsFromDB();
                }
                catch (Exception exT)
                {
                    oRes.Error = StartWorkflowResult.WorkflowError.TEMPLATE_ERROR;
                    return oRes;
                }

                Console.WriteLine("Dictionary aus Template füllen : ");
                // Every template field is logged to the console and copied into dataFields keyed
                // by Name; the same DataFields sequence is walked again below to build the typed
                // arguments.
                foreach (CWFDataField cwfdataField in oTemplate.DataFields)
                {
                    Console.WriteLine($"\tFeldName : {cwfdataField.Name}\n\tFeld.Typ : {cwfdataField.Typ}\n\tFeld.FieldType : {cwfdataField.FieldTypesEnum}");
                    dataFields.Add(cwfdataField.Name, cwfdataField);
                }

                // The document's own index supplies the values for the template fields and, when
                // present, the split rows copied into WF_SPLITS further down.
                var index = new UDDocIndex(_sysContext);

                try
                {
                    index.LoadFromDB(sDocId);

                    // The target-ARO repair runs when any of the three client values differs from
                    // the triple -1, 0, 0. For example, nMandNr -1 with nKanzlei 0 and nBetriebNr
                    // 0 skips it, while nMandNr -1 with nKanzlei 5 enters it.
                    if (nMandNr != -1 ||
                        nKanzlei != 0 ||
                        nBetriebNr != 0)
                    {
                        // DB_Null definiert, dass der StartWFFromId() den original Docblock verwenden
                        // soll.
                        //
                        // #14995 hat ansonsten verhindert, dass journalisierte Docs im Spooler-Data-Block
                        // diese Informationen enthalten haben.
                        if (string.IsNullOrEmpty(index.FolderNameIntern))
                        {
                            // Im journal hat dieser Archiv-Verzeichnis nicht existiert!
                            string zielAro = CMandantContextData.GetZielAroString(
                                                                    nMandNr,
                                                                    nKanzlei,
                                                                    _sysContext.Data.Fibu);

                            // Only an index without an internal folder name gets a SYS_ARO value,
                            // computed from MandNr, Kanzlei and the Fibu of the system context. An
                            // empty result leaves the index unchanged, and nothing is saved.
                            if (!string.IsNullOrEmpty(zielAro))
                            {
                                index.SetIndexField(
                                    "SYS_ARO",
                                    zielAro);
                                // SaveToDB persists the new SYS_ARO at once, so the change stays
                                // in the database even if a later step of this method fails.
                                index.SaveToDB(_sysContext);
                            }
                        }
                    }
                }
                catch (Exception exD)
                {
                    // Failures while loading the index or while computing and saving SYS_ARO all
                    // map to LOAD_INDEX.
                    oRes.Error = StartWorkflowResult.WorkflowError.LOAD_INDEX;
                    return oRes;
                }
                // Keys are template field names, and values are typed from each field's Typ. This
                // dictionary is passed to the WorkflowApplication constructor, and the SystemVar
                // entry is added to the same dictionary object after construction.
                var arguments = new Dictionary<string, object>();

                foreach (var dataField in oTemplate.DataFields)
                {
                    object oIndexValue = null;

                    // Each template field names an archive field (ArcField) in the index; when the
                    // index lacks it, oIndexValue stays null and the type's default below is used.
                    if (index.IndexFields.ContainsKey(dataField.ArcField))
                    {
                        oIndexValue = index.IndexFields[dataField.ArcField];
                    }

                    //additionally save current split to dbase to be accessible in workflow
                    if (dataField.FieldArt == enumMaskenElemente.DBMeldungWFMaske)
                    {
                        // Reopens the connection closed after the pool lookup, since the booking
                        // lookup and the save below run on it.
                        if (odbcConnection.State != System.Data.ConnectionState.Open)
                        {
                            odbcConnection.Open();
                        }
                        // For a DB message field, the document's main booking record is looked up
                        // by Heft id and saved again in the WFMain_OLD form. This happens once per
                        // such field, and a non-null Error from the save ends the start with
                        // INSERT_SPLITS. When no record is found, nothing is saved and the loop
                        // continues.
                        var mainInfo = SysBuMain.GetByHeftID(sDocId, odbcConnection);
                        if (mainInfo != null)
                        {
                            if (WFMain_OLD.SaveToDB(WFMain_OLD.ConvertFrom(mainInfo), sDocId, odbcConnection).Error != null)
                            {
                                oRes.Error = StartWorkflowResult.WorkflowError.INSERT_SPLITS;
                                return oRes;
                            }
                        }
                    }

                    // Only the four type names below produce an argument; a field of any other
                    // type adds nothing. Numeric and date values come from TryParse on the index
                    // string, so an unparsable value yields the type's default rather than an
                    // error.
                    switch (dataField.Typ.ToString())
                    {
                        case "System.Single":
                            if (oIndexValue == null)
                            {
                                arguments.Add(dataField.Name, 0f);
                            }
                            else
                            {
                                float resultFloat = 0f;
                                // Single.TryParse follows the current culture's number format; on
                                // failure resultFloat is 0.
                                Single.TryParse(oIndexValue.ToString(), out resultFloat);
                                arguments.Add(dataField.Name, resultFloat);
                            }
                            break;
                        case "System.String":
                            if (oIndexValue == null)
                            {
                                arguments.Add(dataField.Name, "");
                            }
                            else
                            {
                                // For the counter-account field, the sub-account from UKNR is
                                // appended with a dot: value 4400 with UKNR 12 gives 4400.12. When
                                // UKNR is present and equals -1, no argument is added for this
                                // field; without a UKNR key the plain value is used.
                                if (dataField.ArcField.ToUpper() == "GEGENKONTO")
                                {
                                    if (index.IndexFields.ContainsKey("UKNR"))
                                    {
                                        string sValue = index.GetIndexField("UKNR");

                                        if (sValue != "-1")
                                        {
                                            arguments.Add(dataField.Name, $"{oIndexValue.ToString()}.{sValue}");
                                        }
                                    }
                                    else
                                    {
                                        arguments.Add(dataField.Name, oIndexValue.ToString());
                                    }
                                }
                                else
                                {
                                    arguments.Add(dataField.Name, oIndexValue.ToString());
                                }
                            }

                            break;

                        case "System.Int32":
                            if (oIndexValue == null)
                            {
                                arguments.Add(dataField.Name, 0);
                            }
                            else
                            {
                                int resultInt = 0;
                                // Int32.TryParse rejects a decimal string such as 12.5 and an
                                // index value such as abc, leaving 0 in both cases.
                                Int32.TryParse(oIndexValue.ToString(), out resultInt);
                                arguments.Add(dataField.Name, resultInt);
                            }
                            break;

                        case "System.DateTime":
                            if (oIndexValue == null)
                            {
                                // A missing date becomes the fixed DateTime constructed here, the
                                // same value used for empty split dates further down.
                                arguments.Add(dataField.Name, new DateTime(1900, 1, 1));
                            }
                            else
                            {
                                DateTime dt;
                                // An unparsable date leaves dt at DateTime.MinValue, which differs
                                // from the fixed value used for a missing one.
                                DateTime.TryParse(oIndexValue.ToString(), out dt);
                                arguments.Add(dataField.Name, dt);
                            }

                            break;

                        default:
                            break;
                    }
                }
                // Starte nach TemplateNamen
                string sWorkflowFileName = Path.Combine(_serverConfig.WorkflowDir, xaml);

                // The XAML column is combined with the configured workflow directory, and
                // Path.Combine returns the column value alone if it is an absolute path. A load
                // exception maps to LOAD_XAML, while a null activity maps to LOAD_WORKFLOW.
                Activity oActivity = null;

                try
                {
                    oActivity = this.LoadXAML(sWorkflowFileName);
                }
                catch (Exception exLoadXaml)
                {
                    oRes.Error = StartWorkflowResult.WorkflowError.LOAD_XAML;
                    return oRes;
                }

                if (oActivity == null)
                {
                    oRes.Error = StartWorkflowResult.WorkflowError.LOAD_WORKFLOW;
                    return oRes;
                }

                // Set later to the lowercase id of the new instance; it keys the WF_SPLITS rows,
                // the SYS_DMS_JOBS row, the history entry and the job deletion on failure.
                string sDmsGuidVal = string.Empty;


                var activityForDynCreate = oActivity;
                WorkflowApplication wf = null;

                try
                {
                    // The WorkflowApplication exists before any folder or job is written, so its
                    // Id can serve as the key for all of them. A constructor failure closes the
                    // connection if the DB message step left it open, and reports LOAD_WORKFLOW.
                    wf = new WorkflowApplication(
                        activityForDynCreate,
                        arguments);
                }
                catch (Exception ex)
                {
                    if (odbcConnection.State == System.Data.ConnectionState.Open)
                    {
                        odbcConnection.Close();
                    }

                    CHelpFunctions.LogIfNotRunAsService(
                        $"StartWorkflowFromId Create  WorkflowApplication: {ex.ToString()}",
                        System.ConsoleColor.Yellow);
                    oRes.Error = StartWorkflowResult.WorkflowError.LOAD_WORKFLOW;
                    return oRes;
                }

                {
                    var wfGuid = wf.Id;
                    InstanceHandle oHandle;
                    // Holds the object returned by GetDataForInstance for the new instance id
                    // while the folder, rows and job are written and while waiting for the first
                    // unload or abort. Other code locking the same object for this id waits until
                    // the start is done.
                    lock (this.GetDataForInstance(wfGuid.ToString()))
                    {
                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId GetWebSystemStack",
                            System.ConsoleColor.Yellow);

                        // Navigiere zum suchen des Workflow Ordners im WebArchiv
                        var webStack = new CSystemStackManager(
                           this._sysContext, "5973916284575656", UniarchModul.CAP)
                                .GetWebSystemStack(_sysContext, "TORDALIO");

                        // The web system stack is fetched with fixed arguments, and the new
                        // approval folder is appended to it.
                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId WebStack : {webStack.Name}",
                            System.ConsoleColor.Yellow);

                        // The new folder's id in N format, 32 hex digits without hyphens; it is
                        // also written as FOLDERID of the job row.
                        var guid = Guid.NewGuid().ToString("N");
                        string workflowName = $"Workflow {sName}";
                        // Caps the folder name at 63 characters: a pool name of 70 characters
                        // gives a 79-character string, of which the first 63 are kept.
                        workflowName = workflowName.Substring(0, Math.Min(workflowName.Length, 63));
                        // lege einen Virtuellen ARO Namen fest erstelle den Ordner mit dem naechsten Freien Pos im Web-System-Stack erstellen.
                        var webOrdner = new CFolder(guid, workflowName, webStack.Guid, webStack.ItemCollection.Count + 1, webStack, UniarchModul.CAP);
                        // The folder takes position Count + 1 in the stack, so with four existing
                        // items it becomes position 5. It is typed as an approve/reject folder
                        // before being saved.
                        webOrdner.FolderType = UAManagement.FolderTypes.APPROVE_REJECT;

                        // Einfuegen des Webordners in die DB, liefert 0 im Erfolgsfall
                        if (webOrdner.SaveToDB() > 0)
                        {
                            oRes.Error = StartWorkflowResult.WorkflowError.BUILD_WORKFLOW_CONTAINER;
                            return oRes;
                        }
                        // The folder is added to the in-memory stack only after the database
                        // insert succeeded, at the position it was saved with.
                        webStack.AddFolder(webOrdner, webOrdner.Pos);

                        // The connection may be closed here when the template had no DB message
                        // field, so it is reopened for the updates and inserts that follow.
                        if (odbcConnection.State == System.Data.ConnectionState.Closed)
                        {
                            odbcConnection.Open();
                        }
                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId Insert Mappe WebStack : {webStack.Name}",
                            System.ConsoleColor.Yellow);

                        // A fresh command replaces the pool query command and is reused for every
                        // later statement. It moves the document into the new folder at position
                        // 1; zero affected rows, as when no document has this id, ends the start
                        // with UPDATE_DOC_CONTAINER.
                        odbcCommand = new OdbcCommand("", odbcConnection);
                        odbcCommand.Parameters.Clear();
                        odbcCommand.CommandText = "UPDATE SYS_DMS_HEFT SET MAPPEN_ID = ?, POS = 1 WHERE ID = ?";

                        odbcCommand.Parameters.AddWithValue("", webOrdner.Guid);
                        odbcCommand.Parameters.AddWithValue("", sDocId);

                        if (odbcCommand.ExecuteNonQuery() == 0)
                        {
                            oRes.Error = StartWorkflowResult.WorkflowError.UPDATE_DOC_CONTAINER;
                            return oRes;
                        }

                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId Insert Mappe WebStack::End ",
                            System.ConsoleColor.Yellow);

                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId CWFData erstellen.",
                            System.ConsoleColor.Yellow);

                        // If the sender is found without error, the combined user string becomes
                        // the display name; otherwise the raw sender id is used.
                        var workflowUser = User.GetById(sAbsender, odbcConnection);

                        string username = sAbsender;
                        if (workflowUser.Error == null)
                            username = workflowUser.CombinedUserString;

                        // CWFData mit Parametern initialisieren
                        var oWFData = new CWFData(
                            nMandNr,
                            nKanzlei,
                            nBetriebNr,
                            (int)this._sysContext.Data.Fibu,
                            sAbsender,
                            username,
                            sAbsenderEmail,
                            webOrdner.Guid,
                            sDocId,
                            this._sysContext.Data.DBContext.ConnStrUD,
                            dataFields,
                            sName,
                            sExternUserID, sExternUsername, sExternEMail);

                        // notwendig damit CWFData die WFPOOL-Identifikation erhält
                        // das Template wird verwendet um in dei Workflows hinterlegten Code zu ermitteln
                        // (Vognehmer, Subject, etc.)
                        oWFData.InstanceID = sInstance;
                        // TemplateID and Modul complete the workflow data together with
                        // InstanceID; nSourceModul is cast to UniarchModul as given.
                        oWFData.TemplateID = sTempl;
                        oWFData.Modul = (UniarchModul)nSourceModul;

                        // The workflow data is passed under the SystemVar key; Add throws if a
                        // template field already used that name.
                        arguments.Add("SystemVar", oWFData);

                        CHelpFunctions.LogIfNotRunAsService(
                            $"StartWorkflowFromId CWFData erstellen::End",
                            System.ConsoleColor.Yellow);

                        CHelpFunctions.LogIfNotRunAsService(
                            $"Starte Workflow : {xaml}",
                            System.ConsoleColor.Yellow);

                        // Signalled only by the Aborted and Unloaded handlers, and awaited after
                        // Run. An AutoResetEvent stays set until a waiter takes it, so a signal
                        // raised before WaitOne is reached is not lost. Completed does not set it,
                        // and the wait ends once the instance unloads.
                        AutoResetEvent oResetEvent = new AutoResetEvent(false);
                        // The action returned by OnIdleAndPersistable decides whether the runtime
                        // persists or unloads the idle instance; an unload raises Unloaded and so
                        // releases the wait.
                        wf.PersistableIdle = (e) =>
                        {
                            return OnIdleAndPersistable(e);
                        };

                        wf.Completed = (e) =>
                        {
                            Console.WriteLine($"Unloaded+Completed    ....." + e.InstanceId.ToString());
                            this.OnWorkflowCompleted(e);
                        };

                        wf.Aborted = (e) =>
                        {
                            this.OnWorkflowAborted(e);
                            oResetEvent.Set();
                        };

                        wf.Idle = (e) =>
                        {
                            this.OnIdle(e);
                        };

                        wf.Unloaded = (e) =>
                        {
                            Console.WriteLine($"Unloaded....." + e.InstanceId.ToString());
                            oResetEvent.Set();
                        };

                        // Guid.ToString gives the hyphenated D format, lowercased here, unlike the
                        // N-format folder id above.
                        sDmsGuidVal = wf.Id.ToString().ToLower();

                        // Split rows are copied only when the template declares a split field and
                        // the document index carries split data.
                        if (oTemplate.HasSplitField && index.HasSplit)
                        {
                            CHelpFunctions.LogIfNotRunAsService(
                                $"StartWorkflowFromId Übernehme Splitdaten",
                                System.ConsoleColor.Yellow);

                            // Übergeben der Spliteinträge in die WF_SPLITS-Tabelle
                            odbcCommand.Parameters.Clear();
                            // Thirty-eight columns match thirty-eight positional placeholders.
                            // ODBC binds parameters by position, so the order of the AddWithValue
                            // calls in the loop must follow this column list exactly.
                            odbcCommand.CommandText = $@"
insert into WF_SPLITS(WF_ID,KUERZEL,HEFT_ID,POS,SPLIT_ID,ERSTELLT,SL_BU,GKONTO,BUTEXT,KOST1,KOST2		
,KOSTMENGE,BELEGFELD2,BRUTTO,NETTO,MWST	,BUCHFLAG,KST,KTR, UKNR,GKONTO_BEZ_,KOST_1_BEZ_,KOST_2_BEZ_, SYS_STRING_01, SYS_STRING_02, SYS_STRING_03,  SYS_STRING_04, SYS_STRING_05, SYS_STRING_06, SYS_STRING_07, SYS_STRING_08, SYS_STRING_09, SYS_STRING_10, SYS_DATUM_01, SYS_DATUM_02, SYS_DATUM_03, SYS_DATUM_04, SYS_DATUM_05)
values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?);
";

                            try
                            {
                                // POS numbers the split rows from 1 in table order, each row gets
                                // a new SPLIT_ID and the local creation time, and WF_ID is the
                                // instance id. Null SYS_STRING values become empty strings and
                                // null SYS_DATUM values the fixed date; the other columns are read
                                // straight from the typed row. Any exception ends the start with
                                // INSERT_SPLITS, and rows already inserted are not removed here.
                                int idx = 1;
                                foreach (dSBewegungsDaten.SYS_BU_SPLITRow row in index.Sys_bu_SplitDataTable)
                                {
                                    odbcCommand.Parameters.Clear();
                                    odbcCommand.Parameters.AddWithValue("", sDmsGuidVal);
                                    odbcCommand.Parameters.AddWithValue("", sAbsender);
                                    odbcCommand.Parameters.AddWithValue("", sDocId);
                                    odbcCommand.Parameters.AddWithValue("", idx);
                                    odbcCommand.Parameters.AddWithValue("", Guid.NewGuid().ToString("N"));
                                    odbcCommand.Parameters.AddWithValue("", DateTime.Now);
                                    odbcCommand.Parameters.AddWithValue("", row.SL_BU);
                                    odbcCommand.Parameters.AddWithValue("", row.GKONTO);
                                    odbcCommand.Parameters.AddWithValue("", row.BUTEXT);
                                    odbcCommand.Parameters.AddWithValue("", row.KOST1);
                                    odbcCommand.Parameters.AddWithValue("", row.KOST2);
                                    odbcCommand.Parameters.AddWithValue("", row.KOSTMENGE);
                                    odbcCommand.Parameters.AddWithValue("", row.BELEGFELD2);
                                    odbcCommand.Parameters.AddWithValue("", row.BRUTTO);
                                    odbcCommand.Parameters.AddWithValue("", row.NETTO);
                                    odbcCommand.Parameters.AddWithValue("", row.MWST);
                                    odbcCommand.Parameters.AddWithValue("", row.BUCHFLAG);
                                    odbcCommand.Parameters.AddWithValue("", row.KST);
                                    odbcCommand.Parameters.AddWithValue("", row.KTR);
                                    odbcCommand.Parameters.AddWithValue("", row.UKNR);
                                    odbcCommand.Parameters.AddWithValue("", row.GKONTO_BEZ_);
                                    odbcCommand.Parameters.AddWithValue("", row.KOST_1_BEZ_);
                                    odbcCommand.Parameters.AddWithValue("", row.KOST_2_BEZ_);
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_01Null() ? "" : row.SYS_STRING_01));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_02Null() ? "" : row.SYS_STRING_02));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_03Null() ? "" : row.SYS_STRING_03));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_04Null() ? "" : row.SYS_STRING_04));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_05Null() ? "" : row.SYS_STRING_05));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_06Null() ? "" : row.SYS_STRING_06));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_07Null() ? "" : row.SYS_STRING_07));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_08Null() ? "" : row.SYS_STRING_08));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_09Null() ? "" : row.SYS_STRING_09));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_STRING_10Null() ? "" : row.SYS_STRING_10));

                                    var nullDateTime = new DateTime(1900, 1, 1);
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_DATUM_01Null() ? nullDateTime : row.SYS_DATUM_01));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_DATUM_02Null() ? nullDateTime : row.SYS_DATUM_02));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_DATUM_03Null() ? nullDateTime : row.SYS_DATUM_03));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_DATUM_04Null() ? nullDateTime : row.SYS_DATUM_04));
                                    odbcCommand.Parameters.AddWithValue("", (row.IsSYS_DATUM_05Null() ? nullDateTime : row.SYS_DATUM_05));

                                    odbcCommand.ExecuteNonQuery();
                                    idx++;
                                }
                            }
                            catch (Exception ex11)
                            {
                                CHelpFunctions.LogIfNotRunAsService(
                                    $"StartWorkflowFromId Übernehme Splitdaten : {ex11.ToString()} ",
                                    System.ConsoleColor.Yellow);

                                oRes.Error = StartWorkflowResult.WorkflowError.INSERT_SPLITS;
                                return oRes;
                            }
                            CHelpFunctions.LogIfNotRunAsService(
                                $"StartWorkflowFromId Übernehme Splitdaten::End",
                                System.ConsoleColor.Yellow);
                        }

                        Console.WriteLine(" => LOCK BEGIN " + wf.Id.ToString());
                        // Lock-Ticket für das Verarbeiten des aktuellen Workflows anfordern

                        GetDataForInstance(wf.Id.ToString());

                        // Store and handle are assigned before Run; the handle returned here is
                        // passed to FreeStore on the success path, once the instance has unloaded.
                        wf.InstanceStore = SetStore(out oHandle);

                        // Tracking participant and extern job extension are registered before Run;
                        // ExternJobData events raised by the workflow are routed to
                        // WfEventExtension_ExternJobData.
                        VisualTrackingPartipant vtp = BuildTrackingParticipant();
                        wf.Extensions.Add(vtp);

                        // Registrierung der Extensions
                        WFExternJobEventExtension oExternJobExtension = new WFExternJobEventExtension();
                        oExternJobExtension.ExternJobData += WfEventExtension_ExternJobData;
                        wf.Extensions.Add(oExternJobExtension);

                        // wfHostTypeName is a member, so each call overwrites it. It combines the
                        // pool id with the activity type's full name as namespace, and is stored
                        // as an initial instance value under WorkflowHostTypePropertyName.
                        wfHostTypeName = XName.Get("Dralalio_Worklow_" + sInstance, activityForDynCreate.GetType().FullName);
                        Dictionary<XName, object> renamedWFProperties = new Dictionary<XName, object> { { WorkflowHostTypePropertyName, wfHostTypeName } };
                        wf.AddInitialInstanceValues(renamedWFProperties);

                        string volltext = string.Empty;
                        var oWorkItem = webOrdner;
                        // Reload makes the folder see the document moved into it above. Its first
                        // item is taken as the document, and its pages' full-text files are
                        // extracted into a fresh temporary directory.
                        oWorkItem.Reload();
                        var VolltextDateien = new List<string>();
                        if (oWorkItem.ItemCollection.Count > 0)
                        {
                            var oWorkflow = oWorkItem.ItemCollection[0] as CCapUDDocument;

                            var sTmpDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N").ToUpper());

                            if (!Directory.Exists(sTmpDir))
                            {
                                Directory.CreateDirectory(sTmpDir);
                            }

                            // Pages are extracted in parallel, so the list is locked on each add
                            // and its order follows completion, not page order. Pages without a
                            // full-text file, or whose extraction returns null, are skipped.
                            Parallel.ForEach(oWorkflow.ItemCollection, pageObj =>
                            {
                                var page = pageObj as CPage;

                                if (page.FullTextFile != null)
                                {
                                    var fi = page.FullTextFile.GetFile(sTmpDir);

                                    if (fi != null)
                                    {
                                        lock (VolltextDateien)
                                        {
                                            VolltextDateien.Add(fi.FullName);
                                        }
                                    }
                                }
                            });

                            // Each file is read with Encoding.Default up to the marker line, which
                            // is dropped along with everything after it. Backslashes are doubled,
                            // apostrophes become underscores, and non-empty lines are joined with
                            // °°, so C:\a 'x' becomes C:\\a _x_°°. Each file ends with
                            // :::END_PAGE:::, and IDX:::IDX closes the page part.
                            foreach (var volltextFile in VolltextDateien)
                            {
                                string line;

                                // Read the file and display it line by line.  
                                StreamReader file =
                                    new System.IO.StreamReader(volltextFile, Encoding.Default);

                                while ((line = file.ReadLine()) != null)
                                {
                                    if (line.Contains(":::::~~~~~S2D~~~~~:::::"))
                                    {
                                        break; // ab Schnittdaten nicht kopieren
                                    }

                                    line = line.Replace("\\", "\\\\"); // um die Verwendung von Pfaden zu erlauben
                                    line = line.Replace("'", "_"); // Anführungszeichen machen Probleme
                                    if (!string.IsNullOrEmpty(line))
                                        volltext += line + "°°";
                                }

                                volltext += ":::END_PAGE:::";
                                file.Close();
                            }
                            volltext += "IDX:::IDX";

                            // Index of the document itself, loaded by its Guid; the changes below
                            // touch only this in-memory copy and are not saved.
                            var docIdIndex = new UDDocIndex(_sysContext);
                            docIdIndex.LoadFromDB(oWorkflow.Guid);


                            // A leading minus on Umsatz is stripped, so -12,50 is written as
                            // 12,50.
                            if (docIdIndex.IndexFields.ContainsKey("Umsatz") &&
                                docIdIndex.IndexFields["Umsatz"].StartsWith("-"))
                            {
                                docIdIndex.IndexFields["Umsatz"] = // Vorzeichen entfernen!
                                    docIdIndex.IndexFields["Umsatz"].Substring(1);
                            }

                            // Date fields are converted to the external day-month-year form; when
                            // the conversion returns blank, the stored value is kept.
                            foreach (var field in GetFieldsFromType(enumMaskenElemente.DBFieldWithDate))
                            {

                                if (docIdIndex.IndexFields.ContainsKey(field.Key))
                                {
                                    var modifiedDate =
                                        UAManagement.Helpers.CHelpFunctions.InternDate2ExternDateTTMMJJJJ(
                                            docIdIndex.IndexFields[field.Key]);

                                    if (!string.IsNullOrWhiteSpace(modifiedDate))
                                    {
                                        docIdIndex.IndexFields[field.Key] = modifiedDate;
                                    }
                                }
                            }

                            // Every index field except VOLLTEXT, compared case-insensitively, is
                            // appended as Key: value with the same escaping as the page lines.
                            foreach (var feld in docIdIndex.IndexFields)
                            {
                                if (feld.Key.ToUpper() == "VOLLTEXT")
                                {
                                    continue;
                                }

                                string value = feld.Value;
                                value = value.Replace("\\", "\\\\"); // um die Verwendung von Pfaden zu erlauben
                                value = value.Replace("'", "_"); // Anführungszeichen machen Probleme
                                volltext += feld.Key + ": " + value + " ";
                            }

                            // The interpolated constant yields :::FT_V1:::, which closes the
                            // full-text block. When the folder holds no item, volltext stays
                            // empty.
                            volltext += $":::FT_V{1}:::";

                            // The temporary directory is removed with all extracted files once
                            // their text has been read.
                            if (Directory.Exists(sTmpDir))
                            {
                                Directory.Delete(sTmpDir, true);
                            }
                        }

                       
                        // Erstellt is filled by the database time function spliced into the SQL
                        // rather than by a parameter, so 21 placeholders remain. WF_ID receives
                        // the pool id sWorkflowID, while the instance id goes into ID. FOLDERID is
                        // the new folder's id, Status is 1, and Betreff is Genehmigung.
                        odbcCommand.CommandText = "INSERT INTO SYS_DMS_JOBS(ID, MANDNR, KANZLEI, BETRIEBNR, FOLDERID, COMPANYID, WFMODUL, ZIELARO, Status, Info, UserId, An, EmpfaengerArt, Erstellt, Betreff, SECURITYTOKEN, EXTMETADATA, NEXTWORKFLOW, SERVERTYP, WF_ID, SOURCEMODUL, VOLLTEXT) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,"+ CDbFunctions.GetDBTimeFunctionAsString(this._sysContext.Data.DBContext.DbType) +",?,?,?,?,?,?,?,?)";
                        odbcCommand.Parameters.Clear();
                        odbcCommand.Parameters.AddWithValue("", sDmsGuidVal);
                        odbcCommand.Parameters.AddWithValue("", nMandNr);
                        odbcCommand.Parameters.AddWithValue("", nKanzlei);
                        odbcCommand.Parameters.AddWithValue("", nBetriebNr);
                        odbcCommand.Parameters.AddWithValue("", guid);
                        odbcCommand.Parameters.AddWithValue("", "");
                        UniarchModul mod = UniarchModul.WORKFLOW;
                        odbcCommand.Parameters.AddWithValue("", (int)mod);
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", 1);
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", sAbsender);
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", 0);
                        odbcCommand.Parameters.AddWithValue("", "Genehmigung");
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", "");
                        odbcCommand.Parameters.AddWithValue("", (int)UAManagement.Server.WCFServerType.WCFApproveServer);
                        odbcCommand.Parameters.AddWithValue("", sWorkflowID);
                        odbcCommand.Parameters.AddWithValue("", nSourceModul);
                        // VOLLTEXT is bound as an ODBC Text parameter so long full text can be
                        // passed. Its name does not affect binding, which stays positional, so it
                        // must remain the last parameter.
                        odbcCommand.Parameters.Add("VOLLTEXT", OdbcType.Text, 0, "VOLLTEXT");
                        odbcCommand.Parameters["VOLLTEXT"].Direction = System.Data.ParameterDirection.Input;                        
                        odbcCommand.Parameters["VOLLTEXT"].Value = volltext;

                        // A failed job insert closes the connection and reports JOBSTORE before
                        // the instance is run.
                        try
                        {
                            odbcCommand.ExecuteNonQuery();
                        }
                        catch (Exception ex1)
                        {
                            if (odbcConnection.State == System.Data.ConnectionState.Open)
                            {
                                odbcConnection.Close();
                            }

                            oRes.Error = StartWorkflowResult.WorkflowError.JOBSTORE;
                            return oRes;
                        }


                        try
                        {
                            Console.WriteLine($"Load....." + wf.Id.ToString());

                            // Run starts the instance on the workflow runtime and returns, so the
                            // extern-user task, the history entry and the event handlers may
                            // overlap. WaitOne then holds this thread, and the lock above, until
                            // the instance first unloads or aborts.
                            wf.Run();

                            // Erfassen des Erstellungsprozesses in den Optionen
                            var wfInfo = GetWorkflowInfo(sWorkflowID, odbcConnection);
                            // Instances whose workflow involves an external user are also
                            // registered for event waiting under the pool id sInstance.
                            if (wfInfo.ContainsExternUser)
                            {
                                AddWaitForEventsTask(sInstance);
                            }
                            // For example, name Rechnung with note bitte prüfen gives Rechnung
                            // gestartet: bitte prüfen; without a note the text is only Rechnung
                            // gestartet.
                            var sEntryText = $"{sName} gestartet";
                            if (!String.IsNullOrEmpty(sAnmerkung))
                            {
                                sEntryText += $": {sAnmerkung}";
                            }
                            try
                            {
                                // Exceptions from the history write are caught and ignored, so the
                                // method still goes on to wait for the instance.
                                CWFDataHelper.WriteDmsHistoryEntry(sDmsGuidVal, sEntryText, sAbsender, WFHistoryEntryType.WorkflowInfo, odbcConnection);
                            }
                            catch (Exception exHist)
                            {
                            }

                            oResetEvent.WaitOne();
                        }

                        #region error handling
                        catch (ArgumentException e32)
                        {
                            // An ArgumentException from the run phase deletes the job row written
                            // above, closes the connection, logs, and tries to abort the instance,
                            // ignoring abort failures. It is reported as
                            // TEMPLATE_DEFINITION_ERROR.
                            new DBJobStore(_sysContext).DeleteJob(sDmsGuidVal, odbcConnection);
                            if (odbcConnection.State == System.Data.ConnectionState.Open)
                            {
                                odbcConnection.Close();
                            }
                            LogPool.Get(ProductName.WorkflowService).WriteLogEntry(LogEntryType.ERROR, $"Fehler bei der Instanz (RUN): {e32.Message} ");
                            CHelpFunctions.LogIfNotRunAsService(
                                $"StartWorkflowFromId instance.Run : {e32.ToString()}",
                                System.ConsoleColor.Yellow);
                            try
                            {
                                wf.Abort($"Fehler beim Starten der Workflow-Instanz.");
                            }
                            catch (Exception exStartRun)
                            {

                            }

                            oRes.Error = StartWorkflowResult.WorkflowError.TEMPLATE_DEFINITION_ERROR;
                            return oRes;
                        }
                        catch (Exception e3)
                        {
                            // Any other exception takes the same cleanup without the log pool
                            // entry and reports PERSIST.
                            new DBJobStore(_sysContext).DeleteJob(sDmsGuidVal, odbcConnection);
                            if (odbcConnection.State == System.Data.ConnectionState.Open)
                            {
                                odbcConnection.Close();
                            }
                            CHelpFunctions.LogIfNotRunAsService(
                                $"StartWorkflowFromId instance.Run : {e3.ToString()}",
                                System.ConsoleColor.Yellow);
                            try
                            {
                                wf.Abort($"Fehler beim Starten der Workflow-Instanz.");
                            }
                            catch (Exception ex)
                            {

                            }
                            oRes.Error = StartWorkflowResult.WorkflowError.PERSIST;
                            return oRes;
                        }
                        #endregion
                    }

                    // Reached only after the wait ended without an exception; the connection is
                    // closed and the instance store released before WFID is returned.
                    Console.WriteLine("====> LOCK END " + wf.Id.ToString());

                    if (odbcConnection.State == System.Data.ConnectionState.Open)
                    {
                        odbcConnection.Close();
                    }

                    FreeStore(wf.InstanceStore, oHandle);

                    CHelpFunctions.LogIfNotRunAsService(
                                $"StartWorkflowFromId::End",
                                System.ConsoleColor.Yellow);
                    oRes.WFID = wf.Id;
                    return oRes;
                }
            }
        }
        #endregion


    }
}
