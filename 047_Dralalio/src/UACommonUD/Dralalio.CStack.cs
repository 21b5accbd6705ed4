/*
 * Starts workflows on stack documents, singly or in batches, and reports each outcome as a
 * StartWorkflowResult; apart from the argument and service checks, most failures come back as
 * results rather than exceptions. The public entry points differ in how the workflow is chosen: by
 * id, by name, by the module's standard workflow, by the creditor account in a document's "Konto"
 * index field, or through a start dialog. Every path resolves a workflow id and hands it to
 * DMSWorkflowServiceProcessOnDocument, either directly or through a by-name method. Workflows
 * whose WFTYPE is 1 make the user pick a group first. One shared handler writes the group dialog's
 * checkbox state back to the user context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using common_cs;
using GdPicture14;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.SqlServer.Server;
using Dralalio.ApproveService;
using Dralalio.DB;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;





namespace Dralalio.UACommonUD
{
    public partial class CStack : IStackItem
    {

        /// <summary>
        /// Starts one workflow id on every given document without external user info, so the
        /// overload below takes the single-document path that needs no external user and uses an
        /// empty group role.
        /// </summary>
        public StartWorkflowResult[] DMSWorkflowServiceProcessOnDocuments(string[] sDocId, string sWF_ID, string sAnmerkung)
        {
            // Passing null for extUserInfo is what routes each document through the plain
            // single-document overload inside the loop below.
            return this.DMSWorkflowServiceProcessOnDocuments(sDocId, sWF_ID, sAnmerkung, null);
        }

        /// <summary>
        /// Starten eines Workflows eines bestimmten Leitsatzes auf alle Dokumente.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments auf welchem der Workflow gestartet werden soll</param>
        /// <param name="sWF_ID">ID des Workflows</param>
        /// <param name="sAnmerkung">Anmerkung im Workflow</param>
        /// <param name="extUserInfo">Userinfo für externe Workflowbenutzer</param>
        public StartWorkflowResult[] DMSWorkflowServiceProcessOnDocuments(string[] sDocId, string sWF_ID, string sAnmerkung, UAManagement.Fibu.WorkflowExternUserInfo extUserInfo, string sGroupRole = "")
        {
            // Collects one entry per processed document, successful ones included, so callers can
            // match outcomes to ids by DocId.
            List<StartWorkflowResult> lstResult = new List<StartWorkflowResult>();

            // A null or empty array is rejected before the service is contacted, so no progress
            // bar or update bracket is opened for it.
            if (sDocId == null || sDocId.Length == 0)
                throw new ArgumentNullException("Parameter DocId ist null oder leer");

            // The availability check runs once for the whole batch; an unreachable service throws
            // instead of producing per-document results.
            var mngr = new WorkflowManager(_SystemContext);
            bool bWorkflowServiceAvailable = mngr.CheckWorkflowService();

            if (!bWorkflowServiceAvailable)
            {
                throw new Exception("Workflow-Service steht nicht zur Verfügung." );
            }


            // BeginUpdate is paired with EndUpdate in the finally block, so the stack leaves
            // update mode even when a document throws or the loop breaks.
            BeginUpdate();
            // The progress range runs up to the number of documents, and the loop advances it by
            // one per successful call.
            int handle = _SystemContext.Resources.ProgressInfo.Start(1, 0, sDocId.Length, "Workflow starten", false);
            // Remembers whether the currently active document is among those being sent; only then
            // is the active folder re-assigned after the loop.
            string strActiveDoc = sDocId.Where(c => c == StackManager.ActiveDocumentUid).FirstOrDefault();

            StartWorkflowResult prozResult;
            try
            {
                foreach (var sDocumentId in sDocId)
                {
                    try
                    {
                        prozResult = null;

                        // With no external user info the plain overload is used; otherwise the
                        // overload taking the WorkflowExternUserInfo is called. Both get the
                        // system setting that decides whether the next document becomes active
                        // after sending.
                        if (extUserInfo == null)
                            prozResult = DMSWorkflowServiceProcessOnDocument(sDocumentId, sWF_ID, sAnmerkung, _SystemContext.Data.SetNextDocActivOnSendWorkflow, sGroupRole);
                        else
                            prozResult = DMSWorkflowServiceProcessOnDocument(sDocumentId, sWF_ID, sAnmerkung, extUserInfo, _SystemContext.Data.SetNextDocActivOnSendWorkflow, sGroupRole);
                   
                        lstResult.Add(prozResult);
                        _SystemContext.Resources.ProgressInfo.Step(handle, -1, sWF_ID, true);
                        // An unreachable server ends the batch at once: this document's result is
                        // kept, but the remaining documents get no entry at all, so the returned
                        // array can be shorter than sDocId.
                        if (prozResult.Error == StartWorkflowResult.WorkflowError.SERVER_NOT_AVAILABLE)
                        {
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception for one document becomes an UNKNOWN_ERROR entry for that
                        // id and the loop continues with the next one; the progress bar is not
                        // advanced for it.
                        StartWorkflowResult error = new StartWorkflowResult();
                        error.DocId = sDocumentId;
                        error.Error = StartWorkflowResult.WorkflowError.UNKNOWN_ERROR;
                        // The workflow id string is parsed as a Guid here, so the error entry
                        // carries the requested workflow id.
                        error.WFID = new System.Guid(sWF_ID);
                        
                        lstResult.Add(error);
                    }
                }
            }
            finally
            {
                _SystemContext.Resources.ProgressInfo.Stop(handle);
                this.EndUpdate();
            }

            // Assigning the property its own value runs its setter again; this only happens when
            // the active document was part of the batch and the setting to activate the next
            // document is on.
            if (!string.IsNullOrWhiteSpace(strActiveDoc) && _SystemContext.Data.SetNextDocActivOnSendWorkflow)
                StackManager.ActiveFolderUid = StackManager.ActiveFolderUid;

            return lstResult.ToArray();
        }


        /// <summary>
        /// Nach Anzeigen eines Dialogs zum Festlegen der Anmerkung, Starten eines Workflows auf alle Dokumente.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments auf welchem der Workflow gestartet werden soll</param>
        /// <param name="selector">Dokumenttyp</param>
        /// <param name="sAnmerkung">Anmerkung im Workflow</param>
        public StartWorkflowResult[] DMSWorkflowServiceProcessOnDocuments(string[] sDocId, WorkflowManager.WorkflowSelector selector, string sAnmerkung)
        {
            // Uses the stack's own module, so callers of this overload cannot pick a different
            // module.
            return this.DMSWorkflowServiceProcessOnDocuments(sDocId, selector, this.Modul, sAnmerkung);
        }

        // Handle event of DlgGroupSelect when checkbox changed
        void DlgGroupSelect_DisplayAutoGroupsCheckedChanged(object sender, bool bState)
        {
            // Stores the "show automatic groups" checkbox state in the user context, so the next
            // group dialog opens with the same choice; every group dialog in this class subscribes
            // this handler.
            _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED = bState;
        }

        /// <summary>
        ///  Nach Anzeigen eines Dialogs zum Festlegen der Anmerkung, Leitsatz oder Dokumenttyp Starten eines Workflows auf alle Dokumente.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments auf welchem der Workflow gestartet werden soll</param>
        /// <param name="selector">Dokumenttyp</param>
        /// <param name="sAnmerkung">Anmerkung im Workflow</param>
        public StartWorkflowResult[] DMSWorkflowServiceProcessOnDocuments(string[] sDocId, WorkflowManager.WorkflowSelector selector, UniarchModul modul, string sAnmerkung)
        {
            // Gathers error entries from the creditor path and the early exits; the standard and
            // dialog paths return whatever the by-name batch call returns.
            List<StartWorkflowResult> lstResult = new List<StartWorkflowResult>();

            // Stays empty unless a group dialog or the start dialog supplies a group, and is then
            // passed on as the group role.
            string strGroupName = "";

            var mngr = new WorkflowManager(_SystemContext);
            bool bWorkflowServiceAvailable = mngr.CheckWorkflowService();

            if (!bWorkflowServiceAvailable)
            {
                throw new Exception("Workflow-Service steht nicht zur Verfügung.");
            }

            // Unlike the id-based batch method, this one checks service availability before
            // validating the id array.
            if (sDocId == null || sDocId.Length == 0)
                throw new ArgumentNullException("Parameter DocId ist null oder leer");

            // Check if the parameters are ok
            if ((selector == WorkflowManager.WorkflowSelector.StdUC && Modul == UniarchModul.Contact) ||
                (selector == WorkflowManager.WorkflowSelector.StdUD && Modul == UniarchModul.Document) ||
                (selector == WorkflowManager.WorkflowSelector.Kreditor && Modul == UniarchModul.Document))
                throw new ArgumentException("WorkflowSelector/Modul sind Inkompatibel");


            // 1. Prepare configuration for decision which workflow to start.
            WorkflowInfoResult workflowInfoResult = new WorkflowInfoResult();

            // Each case only decides the workflow name, note and group; the standard and dialog
            // cases fall through to the by-name batch call at the end, while the creditor case
            // starts the workflows itself and returns from inside the switch.
            switch (selector)
            {
                case WorkflowManager.WorkflowSelector.StdUD:
                case WorkflowManager.WorkflowSelector.StdUC:
                    // The standard workflow is looked up for the stack's Modul together with the
                    // given note, and the returned info supplies the workflow name and note used
                    // at the end.
                    workflowInfoResult = mngr.GetStandardWorkflowInfo(Modul, sAnmerkung);

                    string sCompleteId = string.Empty;

                    // Turns the configured workflow name into the id passed to GetWorkflow, so the
                    // workflow type can be checked before anything starts.
                    sCompleteId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(workflowInfoResult.WFNAME, _SystemContext);
                    CWFInfo cWFInfo = mngr.GetWorkflow(sCompleteId);

                    // A type-1 workflow needs a group: the user picks one once, and that group
                    // then applies to every document in the batch.
                    if (cWFInfo.WFTYPE == 1)
                    {

                        DlgGroupSelect groupSelectDlg = new DlgGroupSelect(_SystemContext.Data.GetBaseSystemContext(), _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED, " für " + workflowInfoResult.WFNAME);
                        groupSelectDlg.DisplayAutoGroupsCheckedChanged += DlgGroupSelect_DisplayAutoGroupsCheckedChanged;

                        if (groupSelectDlg.ShowDialog() == DialogResult.OK)
                        {
                            // The null-conditional keeps strGroupName null when the dialog returns
                            // OK without a selected group.
                            strGroupName = groupSelectDlg.SelectedGroup?.NAME;
                        }
                        else
                        {
                            // Cancelling the group dialog starts nothing and returns a single
                            // entry with an empty DocId and Guid.Empty, not one entry per
                            // document.
                            lstResult.Add(
                                new StartWorkflowResult()
                                {
                                    Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET,
                                    WFID = System.Guid.Empty,
                                    DocId = ""
                                });
                            return lstResult.ToArray();
                        }
                    }


                    break;
                case WorkflowManager.WorkflowSelector.Kreditor:

                    // One ODBC connection serves all account lookups of the batch and is disposed
                    // when the case returns from within the using block.
                    using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                    {
                        conn.Open();

                        // Maps each document id that has a resolvable account with a workflow to
                        // its account info; documents failing any step get an error entry and are
                        // left out of the later start loop.
                        Dictionary<string, UAManagement.Fibu.PersonenKontoInfo> workflowDict = new Dictionary<string, UAManagement.Fibu.PersonenKontoInfo>();

                        // add all workflow to dictionary
                        foreach (var docGuid in sDocId)
                        {
                            var doc = GetDocumentFromID(docGuid);
                            if (doc != null)
                            {
                                // The index is loaded per document from the database to read its
                                // "Konto" field.
                                Common.UDDocIndex udIndex = new Common.UDDocIndex(SystemContext);
                                udIndex.LoadFromDB(SystemContext, doc.Guid);

                                if (udIndex.IndexFields.ContainsKey("Konto"))
                                {
                                    var konto = udIndex.IndexFields["Konto"];
                                    int personenKtNr = 0;

                                    // A value that is not a number leaves personenKtNr at 0, and
                                    // the lookup below is still run with 0.
                                    int.TryParse(konto, out personenKtNr);

                                    // 1. lookup advance
                                    UAManagement.Fibu.PersonenKontoInfo konInfo = null;
                                    // The lookup tries type 2 first and falls back to type 1 on
                                    // the same connection; for example, an account number found
                                    // only as type 1 costs two queries.
                                    konInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, personenKtNr, 2, conn, false);

                                    // 2. if advance not found, search for a normal konto
                                    if (konInfo == null)
                                    {
                                        konInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, personenKtNr, 1, conn, false);
                                    }


                                    if (konInfo == null)
                                    {
                                        lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.KONTO_NOT_ASSIGNED, WFID = System.Guid.Empty, DocId = doc.Guid });
                                        continue;
                                    }

                                    if (string.IsNullOrWhiteSpace(konInfo.WORKFLOWNAME))
                                    {
                                        lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED, WFID = System.Guid.Empty, DocId = doc.Guid });
                                        continue;
                                    }

                                    // Dictionary.Add throws on a key that is already present, so
                                    // passing the same document id twice raises an exception here,
                                    // outside the try block, and it leaves the method.
                                    workflowDict.Add(doc.Guid, konInfo);
                                }
                                else // no konto index
                                {
                                    lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.KONTO_NOT_ASSIGNED, WFID = System.Guid.Empty, DocId = doc.Guid });
                                }
                            }
                            else // no document
                            {
                                // A document id not found on the stack keeps the id as given,
                                // since there is no document object to read a Guid from.
                                lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.DOCUMENT_DATA_, WFID = System.Guid.Empty, DocId = docGuid });
                            }
                        }


                        // The note dialog is shown at most once for the whole batch, and only if
                        // at least one mapped account has ENABLE_WFNOTES set to 1.
                        bool bonceEnableNotes = false;
                        foreach (var item in workflowDict)
                        {
                            if (item.Value.ENABLE_WFNOTES == 1)
                            {
                                bonceEnableNotes = true;
                                break;
                            }
                        }
                        // Stays empty if no account enables notes or the dialog is cancelled;
                        // sAnmerkung is only the dialog's preset text and is never sent directly
                        // on this path.
                        string Anmerkung = string.Empty;

                        //bei einem wo ENABLE_WFNOTES = 1 , dann Dlg davor einmal anzeigen und dann durchgehen
                        if (bonceEnableNotes)
                        {
                            DlgWFAnmerkungen notesDlg = new DlgWFAnmerkungen(sAnmerkung, "Workflow Anmerkung");
                            if (notesDlg.ShowDialog() == DialogResult.OK)
                            {
                                Anmerkung = notesDlg.Anmerkung;
                            }
                        }

                       
                        // The progress range counts only the documents that passed the account
                        // lookup, not every id in sDocId.
                        int handle = _SystemContext.Resources.ProgressInfo.Start(1, 0,
                        workflowDict.Count, "Workflow starten", false);

                        StartWorkflowResult prozResult = null;

                        try
                        {
                        
                            // Prüfung, ob die ausgewählten Workflows mit der Gruppenauswahl kompatibel sind.
                            bool bMultiSelectionAppr = true;
                            string multiSelectionGroupWFName = "";
                            List<CWFInfo> lstGroupBasedWF = new List<CWFInfo>();
                            // Loads each mapped document's workflow by its stored id and keeps the
                            // group-based ones, so the group compatibility check below can run
                            // before any start.
                            foreach (var item in workflowDict)
                            {
                                var theWF = mngr.GetWorkflow(item.Value.WORKFLOWId);
                                if (theWF.WFTYPE == 1)
                                {
                                    lstGroupBasedWF.Add(theWF);
                                }
                            }

                            // All group-based workflows in the selection must share one name. For
                            // example, workflows named A, A and B end the scan at B with
                            // bMultiSelectionAppr false.
                            foreach (var item in lstGroupBasedWF)
                            {
                                if (string.IsNullOrWhiteSpace(multiSelectionGroupWFName))
                                    multiSelectionGroupWFName = item.Name;
                                else
                                {
                                    if (multiSelectionGroupWFName != item.Name)
                                    {
                                        bMultiSelectionAppr = false;
                                        break;
                                    }
                                }
                            }

                            // With no group-based workflow involved, no group dialog appears and
                            // strGroupName stays empty for every start.
                            if (lstGroupBasedWF.Count > 0)
                            {
                                if (!bMultiSelectionAppr)
                                {
                                    // Adds one GROUP_BASED_DIFFERENT_MULTISELECT entry per
                                    // group-based workflow found, each with an empty DocId, and
                                    // returns together with the lookup errors already collected;
                                    // the finally block still stops the progress bar.
                                    foreach (CWFInfo item in lstGroupBasedWF)
                                    {
                                        lstResult.Add(
                                            new StartWorkflowResult()
                                            {
                                                Error = StartWorkflowResult.WorkflowError.GROUP_BASED_DIFFERENT_MULTISELECT,
                                                WFID = System.Guid.Empty,
                                                DocId = ""
                                            });
                                    }
                                    return lstResult.ToArray();

                                }
                                else
                                {
                                    // Gruppenwahl bei Mehrfachselektion
                                    DlgGroupSelect groupSelectDlg = new DlgGroupSelect(_SystemContext.Data.GetBaseSystemContext(), _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED, " für " + multiSelectionGroupWFName);
                                    // The single group chosen here is later passed to every
                                    // document in the batch, including those whose workflow is not
                                    // group-based.
                                    groupSelectDlg.DisplayAutoGroupsCheckedChanged += DlgGroupSelect_DisplayAutoGroupsCheckedChanged;
                                    if (groupSelectDlg.ShowDialog() == DialogResult.OK)
                                    {
                                        strGroupName = groupSelectDlg.SelectedGroup?.NAME;
                                    }
                                    else
                                    {
                                        // Cancelling here starts nothing for any document; the
                                        // lookup errors collected so far are returned together
                                        // with this entry.
                                        lstResult.Add(
                                            new StartWorkflowResult()
                                            {
                                                Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET,
                                                WFID = System.Guid.Empty,
                                                DocId = ""
                                            });
                                        return lstResult.ToArray();
                                    }
                                }
                            }


                            // Starts each mapped document with the workflow id stored on its
                            // account, not a name resolved again.
                            foreach (KeyValuePair<string, UAManagement.Fibu.PersonenKontoInfo> item in workflowDict)
                            {

                                if (!bMultiSelectionAppr)
                                {
                                    //1. Workflow-ID bestimmen.

                                    string sWorkflowName = string.Empty;

                                    sWorkflowName = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(item.Value.WORKFLOWNAME, _SystemContext);
                                    CWFInfo cWFInfo2 = mngr.GetWorkflow(sWorkflowName);

                                    //Bestimmung ende
                                    if (cWFInfo2.WFTYPE == 1)
                                    {
                                        var doc = GetDocumentFromID(item.Key);
                                        DlgGroupSelect groupSelectDlg = new DlgGroupSelect(_SystemContext.Data.GetBaseSystemContext(), _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED, " für " + cWFInfo2.Name + " - " + doc.Name);
                                        groupSelectDlg.DisplayAutoGroupsCheckedChanged += DlgGroupSelect_DisplayAutoGroupsCheckedChanged;

                                        if (groupSelectDlg.ShowDialog() == DialogResult.OK)
                                        {
                                            strGroupName = groupSelectDlg.SelectedGroup?.NAME;
                                        }
                                        else
                                        {
                                            lstResult.Add(
                                                new StartWorkflowResult()
                                                {
                                                    Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET,
                                                    WFID = System.Guid.Empty,
                                                    DocId = item.Key
                                                });
                                        }
                                    }
                                }

                                // Only accounts with ENABLE_WFNOTES set to 1 receive the note from
                                // the dialog; all others are started with an empty note.
                                if (item.Value.ENABLE_WFNOTES == 1)
                                {
                                    prozResult = DMSWorkflowServiceProcessOnDocument(item.Key, item.Value.WORKFLOWId, Anmerkung, _SystemContext.Data.SetNextDocActivOnSendWorkflow, strGroupName);
                                }
                                else
                                {
                                    prozResult = DMSWorkflowServiceProcessOnDocument(item.Key, item.Value.WORKFLOWId, string.Empty, _SystemContext.Data.SetNextDocActivOnSendWorkflow, strGroupName);
                                }

                                // An unreachable server is recorded once and ends the loop,
                                // leaving later documents without any entry.
                                if (prozResult.Error == StartWorkflowResult.WorkflowError.SERVER_NOT_AVAILABLE)
                                {
                                    lstResult.Add(prozResult);
                                    break;
                                }

                                _SystemContext.Resources.ProgressInfo.Step(handle, -1, item.Value.WORKFLOWId, true);
                                // Only failures are added on this path, so a batch where every
                                // start succeeds returns just the earlier lookup errors, or an
                                // empty array.
                                if (prozResult.Error!=StartWorkflowResult.WorkflowError.NONE)
                                    lstResult.Add(prozResult);
                            }

                        }
                        catch (Exception)
                        {
                            // An exception anywhere in the start phase adds one UNKNOWN_ERROR
                            // entry with an empty DocId; entries already collected are kept.
                            lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.UNKNOWN_ERROR, WFID = System.Guid.Empty, DocId = "" });
                        }
                        finally
                        {
                            _SystemContext.Resources.ProgressInfo.Stop(handle);
                        }

                        // Returning inside the using block closes the connection, and this case
                        // never reaches the by-name call after the switch.
                        return lstResult.ToArray();
                    }
                case WorkflowManager.WorkflowSelector.Dialog:

                    // The start dialog supplies the workflow name, note and group; cancelling it
                    // makes the method return null rather than an array.
                    DlgStartWorkflow dlg = null;

                    // In Mandant rights mode, the dialog gets the user
                    // abbreviation and the mandant's numbers; otherwise it gets the user context.
                    if (_SystemContext.Data.WorkflowRightsActiveMode == UAManagement.FENSAREX.WF_RIGHTS_MODE.MANDANT_RIGHTS)
                        dlg = new DlgStartWorkflow(_SystemContext, _UserContext.Data.StrKuerzel, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, Modul, "");
                    else
                        dlg = new DlgStartWorkflow(_SystemContext, _UserContext, Modul, "");


                    // Overwrites the note and name of the fresh info object with the dialog's
                    // choices; sAnmerkung is not used on this path.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        workflowInfoResult.Anmerkung = dlg.Anmerkung;
                        workflowInfoResult.WFNAME = dlg.SelectedWorkflow.Name;
                        strGroupName = dlg.SelectedGroup;
                    }
                    else return null;

                    break;
            }

            // The standard and dialog paths end here, passing the chosen workflow name, note and
            // group to the by-name batch method.
            return DMSWorkflowServiceProcessOnDocumentsByWFName(sDocId, workflowInfoResult.WFNAME, workflowInfoResult.Anmerkung, strGroupName);
            
        }

        /// <summary>
        /// Änderung des Status im Workflow auf einem bestimmten Dokument.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments, von dem der Status im Workflow geändert werden soll</param>
        /// <param name="selector">Workflow</param>
        /// <param name="sAnmerkung">Hinweis</param>
        public StartWorkflowResult DMSWorkflowServiceProcessOnDocument(string sDocId, WorkflowManager.WorkflowSelector selector, string sAnmerkung)
        {
            // 1. Prepare configuration for decision which workflow to start.
            WorkflowInfoResult workflowInfoResult = new WorkflowInfoResult();

            // A result carrying the document id is prepared up front, so every early return and
            // every error set in the switch reports which document it concerns.
            var mngr = new WorkflowManager(_SystemContext);
            StartWorkflowResult result = new StartWorkflowResult() { DocId = sDocId };

            // Check if initialisation-event available (e.g. for check-in and spell proof)
            if (Parent is CStackManager)
            {
                // The before-send event is raised only when this document is the parent manager's
                // active one; any handler can set Cancel to stop the start with CANCELD.
                CStackManager parentStack = Parent as CStackManager;
                BeforeDocSendToWFEventArgs args = new BeforeDocSendToWFEventArgs(sDocId);
                if (parentStack.ActiveDocumentUid == sDocId) OnBeforeDocSendToWF(args);
                if (args.Cancel)
                {
                    result.Error = StartWorkflowResult.WorkflowError.CANCELD;
                    return result;
                }
            }

            string strGroupName = "";
            string sCompleteId = string.Empty;
            CWFInfo cWFInfo = null;

            // Each case fills workflowInfoResult and may set result.Error; returns inside the
            // cases end the call, while breaks lead to the check after the switch.
            switch (selector)
            {
                case WorkflowManager.WorkflowSelector.StdUD:
                case WorkflowManager.WorkflowSelector.StdUC:
                    // A deactivated standard workflow is reported as DEACTIVATED without resolving
                    // an id or showing any dialog.
                    workflowInfoResult = mngr.GetStandardWorkflowInfo(Modul, sAnmerkung);

                    if (workflowInfoResult.Result == WorkflowInfoResult.WFInfoResult.DEACTIVATED)
                    {
                        result.Error = StartWorkflowResult.WorkflowError.DEACTIVATED;
                        return result;
                    }

                    sCompleteId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(workflowInfoResult.WFNAME, _SystemContext);
                    cWFInfo = mngr.GetWorkflow(sCompleteId);

                    if (cWFInfo.WFTYPE == 1)
                    {
                        // For a single document the group dialog gets no title suffix, unlike the
                        // batch method.
                        DlgGroupSelect groupSelectDlg = new DlgGroupSelect(_SystemContext.Data.GetBaseSystemContext(), _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED);
                        groupSelectDlg.DisplayAutoGroupsCheckedChanged += DlgGroupSelect_DisplayAutoGroupsCheckedChanged;

                        if (groupSelectDlg.ShowDialog() == DialogResult.OK)
                        {
                            strGroupName = groupSelectDlg.SelectedGroup?.NAME;
                        }
                        else
                        {
                            // Cancelling the group dialog ends the call with
                            // GROUP_BASED_GROUP_NOT_SET and starts nothing.
                            result.DocId = sDocId;
                            result.Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET;

                            return result;
                        }
                    }


                    break;
                case WorkflowManager.WorkflowSelector.Kreditor:

                    // Loads the document so its index can be read; the account lookup below uses
                    // the document's Guid.
                    CCapUDDocument document = GetDocumentFromID(sDocId);

                    Common.UDDocIndex udIndex = new Common.UDDocIndex(SystemContext);
                    udIndex.LoadFromDB(SystemContext, document.Guid);

                    if (udIndex.IndexFields.ContainsKey("Konto"))
                    {
                        var konto = udIndex.IndexFields["Konto"];
                        long personenKtNr = 0;

                        // This path parses the account number as a long, so values above the int
                        // range are still looked up here.
                        long.TryParse(konto, out personenKtNr);


                        using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                        {
                            conn.Open();

                            UAManagement.Fibu.PersonenKontoInfo konInfo = null;

                            // Same two-step lookup as in the batch method: type 2 first, then type
                            // 1 if nothing was found.
                            konInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, personenKtNr, 2, conn, false);


                            if (konInfo == null)
                            {
                                konInfo = UAManagement.Fibu.PersonenKonto.GetById(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, (int)_SystemContext.Data.Fibu, _MandantContext.Data.GlbBetriebNr, personenKtNr, 1, conn, false);
                            }



                            if (konInfo == null)
                            {
                                result.Error = StartWorkflowResult.WorkflowError.KONTO_NOT_ASSIGNED;
                                // Records KONTO_NOT_ASSIGNED and leaves the switch without setting
                                // a workflow name.
                                break;
                            }


                            if (!string.IsNullOrWhiteSpace(konInfo.WORKFLOWNAME))
                            {
                                // The caller's note is kept as the default; the notes dialog
                                // further down can only replace it.
                                workflowInfoResult.Anmerkung = sAnmerkung;
                                workflowInfoResult.WFNAME = konInfo.WORKFLOWNAME;
                                sCompleteId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(workflowInfoResult.WFNAME, _SystemContext);
                                cWFInfo = mngr.GetWorkflow(sCompleteId);

                                // A group-based creditor workflow asks for a group exactly as the
                                // standard path does.
                                if (cWFInfo.WFTYPE == 1)
                                {
                                    DlgGroupSelect groupSelectDlg = new DlgGroupSelect(_SystemContext.Data.GetBaseSystemContext(), _UserContext.Data.WORKFLOW_STARTDLG_AUTOGROUPS_CHECKED);
                                    groupSelectDlg.DisplayAutoGroupsCheckedChanged += DlgGroupSelect_DisplayAutoGroupsCheckedChanged;

                                    if (groupSelectDlg.ShowDialog() == DialogResult.OK)
                                    {
                                        strGroupName = groupSelectDlg.SelectedGroup?.NAME;
                                    }
                                    else
                                    {
                                        result.DocId = sDocId;
                                        result.Error = StartWorkflowResult.WorkflowError.GROUP_BASED_GROUP_NOT_SET;
                                        return result;
                                    }
                                }

                                // Notes are asked for only when the account enables them;
                                // cancelling keeps the note set above.
                                if (konInfo.ENABLE_WFNOTES == 1)
                                {
                                    DlgWFAnmerkungen notesDlg = new DlgWFAnmerkungen(sAnmerkung, "Workflow Anmerkung");
                                    if (notesDlg.ShowDialog() == DialogResult.OK)
                                    {
                                        workflowInfoResult.Anmerkung = notesDlg.Anmerkung;
                                    }
                                }
                            }
                            else
                                result.Error = StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED;

                        }
                    }
                    else // no Konto
                    {
                        result.Error = StartWorkflowResult.WorkflowError.KONTO_NOT_ASSIGNED;
                    }


                    break;
                case WorkflowManager.WorkflowSelector.Dialog:

                    DlgStartWorkflow dlg = null;

                    // Mandant rights mode passes the user abbreviation and the mandant's numbers
                    // to the dialog instead of the user context.
                    if (_SystemContext.Data.WorkflowRightsActiveMode == UAManagement.FENSAREX.WF_RIGHTS_MODE.MANDANT_RIGHTS)
                        dlg = new DlgStartWorkflow(_SystemContext, _UserContext.Data.StrKuerzel, _MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, Modul, "");
                    else
                        dlg = new DlgStartWorkflow(_SystemContext, _UserContext, Modul, "");


                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        workflowInfoResult.Anmerkung = dlg.Anmerkung;
                        workflowInfoResult.WFNAME = dlg.SelectedWorkflow.Name;
                        strGroupName = dlg.SelectedGroup;
                    }
                    else
                    {
                        // Unlike the batch method, cancelling the dialog here returns a result
                        // flagged CANCELD instead of null.
                        result.Error = StartWorkflowResult.WorkflowError.CANCELD;
                        return result;
                    }

                    break;
            }

            // Returns the result as filled so far, including any error set in the branches above,
            // when the info is not OK or names no workflow.
            if (workflowInfoResult.Result != WorkflowInfoResult.WFInfoResult.OK || string.IsNullOrEmpty(workflowInfoResult.WFNAME))
            {
                return result;
            }


            
            // Starts through the by-name method, which resolves the name to an id; whether the
            // next document becomes active follows the system setting.
            return DMSWorkflowServiceProcessOnDocumentByWFName(sDocId, workflowInfoResult.WFNAME, workflowInfoResult.Anmerkung, _SystemContext.Data.SetNextDocActivOnSendWorkflow, strGroupName);

        }

       


        /// <summary>
        /// Resolves the workflow name to an id and forwards it. The id is not checked for emptiness
        /// here, while the external-user variant below does check it.
        /// </summary>
        public StartWorkflowResult DMSWorkflowServiceProcessOnDocumentByWFName(string sDocId, string sWFName, string sAnmerkung, bool bSetNextAktiv = true, string sGroupRole = "")
        {
            string sWF_ID = string.Empty;

            sWF_ID=common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(sWFName, _SystemContext);
            return DMSWorkflowServiceProcessOnDocument(sDocId, sWF_ID, sAnmerkung, bSetNextAktiv, sGroupRole);
        }

        /// <summary>
        /// Änderung des Status im Workflow auf einem bestimmten Dokument.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments, von dem der Status im Workflow geändert werden soll</param>
        /// <param name="sWF_ID">Workflow-ID</param>
        /// <param name="sAnmerkung">Hinweis</param>
        public StartWorkflowResult DMSWorkflowServiceProcessOnDocument(string sDocId, string sWF_ID, string sAnmerkung, bool bSetNextAktiv = true, string sGroupRole = "")
        {
            // Forwards with null external user info, so the workflow is started without an
            // external user.
            return DMSWorkflowServiceProcessOnDocument(sDocId, sWF_ID, sAnmerkung, null, bSetNextAktiv, sGroupRole);
        }

        /// <summary>
        /// Änderung des Status im Workflow auf einem bestimmten Dokument.
        /// </summary>
        /// <param name="sDocId">Id des Dokuments, von dem der Status im Workflow geändert werden soll</param>
        /// <param name="sWFName">Workflow-Name</param>
        /// <param name="sAnmerkung">Hinweis</param>
        public StartWorkflowResult DMSWorkflowServiceProcessOnDocumentByWFName(string sDocId, string sWFName, string sAnmerkung, string sExternUserName, string sExternUserEmail, UAManagement.Fibu.SCOPE_TYPE scopeTyp, bool bSetNextAktiv = true, string sGroupRole = "")
        {
            // Needed for external workflow-service
            UAManagement.Fibu.WorkflowExternUserInfo extUInfo = null;

            // The connection serves only to prepare the external user and is closed before the
            // workflow is started.
            using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception)
                {
                    // A failed open is reported as DB_OPEN with no DocId, and no workflow is
                    // started.
                    return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.DB_OPEN, };
                }

                try
                {
                    // Fills extUInfo for the named external user within the mandant's scope; its
                    // integer return value signals argument problems.
                    int res = UAManagement.Helpers.CHelpFunctions.PrepareExternWorkflowUser(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu, _UserContext.Data.StrKuerzel, sExternUserName, sExternUserEmail, scopeTyp, out extUInfo, conn);

                    switch (res)
                    {
                        // Return codes -1 and -2 both map to EXTERN_USER_ARGUMENT; any other value
                        // continues with the start.
                        case -1:
                            return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT};
                        case -2:
                            return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT};
                    }
                }
                catch (Exception)
                {
                    // Any exception while preparing the user becomes UNKNOWN_ERROR, again without
                    // a DocId.
                    return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.UNKNOWN_ERROR};
                }
            }

            string sWF_ID= string.Empty;

            // The name is resolved only after the external user is prepared, so an unknown
            // workflow name still costs the database round trip.
            sWF_ID = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(sWFName, _SystemContext);

            // An empty id becomes WORKFLOW_NOT_ASSIGNED instead of being passed on to the start
            // call.
            if (string.IsNullOrWhiteSpace(sWF_ID))
                return new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED};
            else
                return DMSWorkflowServiceProcessOnDocument(sDocId, sWF_ID, sAnmerkung, extUInfo, bSetNextAktiv, sGroupRole);
        }

        /// <summary>
        /// Ändert den Status des Workflow für mehrere Dokumente.
        /// </summary>
        /// <param name="sDocId">Id der Dokumente, auf denen der Workflow-Status geändert wird.</param>
        /// <param name="sWorkflowName">Workflow-Name</param>
        /// <param name="sAnmerkung">Hinweis</param>
        /// <param name="sExternUserName">Name des externen Benutzers</param>
        /// <param name="sExternUserEmail">E-Mail des externen Benutzers</param>
        /// <param name="scopeTyp">Geltungsbereich des externen Benutzers</param>
        public StartWorkflowResult[] DMSWorkflowServiceProcessOnDocumentsByWFName(string[] sDocId, string sWorkflowName, string sAnmerkung, string sExternUserName, string sExternUserEmail, UAManagement.Fibu.SCOPE_TYPE scopeTyp, string sGroupRole = "")
        {
            // Error paths here return a one-element array with no DocId, so a caller cannot tell
            // which document they concern.
            List<StartWorkflowResult> lstResult = new List<StartWorkflowResult>();
            string sWorkflowCompleteId = string.Empty;

            // The workflow id is resolved once before the database work and reused for every
            // document in the batch.
            sWorkflowCompleteId = common_cs.CHelpers.GetLastRevisionIdFromWorkflowName(sWorkflowName, _SystemContext);

            // Needed for external workflow-service
            UAManagement.Fibu.WorkflowExternUserInfo extUInfo = null;

            // The outer try also covers exceptions from PrepareExternWorkflowUser and the
            // connection's disposal, mapping all of them to a single UNKNOWN_ERROR entry.
            try
            {
                using (OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
                {
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception)
                    {
                        lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.DB_OPEN });
                        return lstResult.ToArray();
                    }


                    // Prepares the external user once for the whole batch; every document is then
                    // started with the same extUInfo.
                    int res = UAManagement.Helpers.CHelpFunctions.PrepareExternWorkflowUser(_MandantContext.Data.MandantNr, _MandantContext.Data.Kanzlei, _MandantContext.Data.GlbBetriebNr, (int)_SystemContext.Data.Fibu, _UserContext.Data.StrKuerzel, sExternUserName, sExternUserEmail, scopeTyp, out extUInfo, conn);

                    switch (res)
                    {
                        // Both negative codes reject the whole batch before any document is
                        // touched.
                        case -1:
                            lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT });
                            return lstResult.ToArray();
                        case -2:
                            lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.EXTERN_USER_ARGUMENT });
                            return lstResult.ToArray();
                    }
                }
            }
            catch (Exception)
            {
                lstResult.Add(new StartWorkflowResult() { Error = StartWorkflowResult.WorkflowError.UNKNOWN_ERROR });
                return lstResult.ToArray();
            }

            // Hands the resolved id, the prepared external user and the group role to the id-based
            // batch method, which performs the service checks and the per-document loop.
            return DMSWorkflowServiceProcessOnDocuments(sDocId, sWorkflowCompleteId, sAnmerkung, extUInfo, sGroupRole);
        }
    }
}
