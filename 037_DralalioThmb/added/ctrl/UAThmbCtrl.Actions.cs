// Part of UAThmbCtrl that the first commit lacks: the actions behind the menu handlers that have no
// method of their own in the other UAThmbCtrl files (send as e-mail or workflow, save as, UDD2 and XML
// export, e-invoice check, invoice check report, set archive, delete documents by state, merge
// folders, append files, ZUGFeRD import, watched paths) and the selection checks used by the send
// functions (GetSelect4SendAsWithWarningCheck and its messages, CanMandantSendJob). Each action works
// on the stack, the selected folders, documents or pages like the existing actions (Archivieren,
// SendDms, ExportAsKathagoCsv) and calls the functions of CStack, CFolder, CCapUDDocument and CPage.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using common_cs;
using UAManagement;
using UAManagement.Server;
using UAManagement.Capture;
using UAManagement.Jobs;
using Dralalio.Common;
using Dralalio.UACommonUD;
using StartWorkflowResult = Dralalio.ApproveService.StartWorkflowResult;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl
    {
        #region Selection helpers

        /// <summary>
        /// Document nodes the action works on: the visible documents of the stack or of the selected
        /// folders, or the selected documents.
        /// </summary>
        private List<UltraTreeNode> GetDocNodesOfSelection(UAContainerType nodeType)
        {
            switch (nodeType)
            {
                case UAContainerType.Stack:
                    return GetDictVisibleDocsFromStack().Values.ToList();
                case UAContainerType.Folder:
                    return GetDictVisibleDocsFromFolderSelection().Values.ToList();
                case UAContainerType.Document:
                    return m_dicSelectedDocumentsExtra.Values.ToList();
                case UAContainerType.Page:
                    return m_dicSelectedPagesExtra.Values.Where(p => p.Parent != null).Select(p => p.Parent).Distinct().ToList();
                default:
                    return new List<UltraTreeNode>();
            }
        }

        private List<CCapUDDocument> GetDocsOfSelection(UAContainerType nodeType)
        {
            List<CCapUDDocument> docs = new List<CCapUDDocument>();
            foreach (UltraTreeNode node in GetDocNodesOfSelection(nodeType))
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(node.Key);
                if (doc != null)
                    docs.Add(doc);
            }
            return docs;
        }

        /// <summary>
        /// Pages the action works on: the selected pages, or all pages of the documents of the
        /// selection.
        /// </summary>
        private List<CPage> GetPagesOfSelection(UAContainerType nodeType)
        {
            List<CPage> pages = new List<CPage>();
            if (nodeType == UAContainerType.Page)
            {
                foreach (string sPageUid in m_dicSelectedPagesExtra.Keys)
                {
                    CPage page = _StackManager.GetPageFromID(sPageUid);
                    if (page != null)
                        pages.Add(page);
                }
                return pages;
            }
            foreach (CCapUDDocument doc in GetDocsOfSelection(nodeType))
                pages.AddRange(doc.ItemCollection.OfType<CPage>());
            return pages;
        }

        private CFolder[] GetSelectedFolders()
        {
            return m_dicSelectedFolderExtra.Keys.Select(k => _StackManager.GetFolderFromID(k)).Where(f => f != null).ToArray();
        }

        /// <summary>
        /// Collects the document IDs of the selection for a send function; the first document
        /// without pages is returned with its 1-based position among the visible documents of its
        /// folder, so the caller can warn and stop.
        /// </summary>
        private RetSelect4SendAsWithWarningCheck GetSelect4SendAsWithWarningCheck(UAContainerType nodeType)
        {
            RetSelect4SendAsWithWarningCheck ret = new RetSelect4SendAsWithWarningCheck();
            foreach (UltraTreeNode docNode in GetDocNodesOfSelection(nodeType))
            {
                if (!docNode.HasNodes)
                {
                    if (ret.UtnOneOfEmpty == null)
                    {
                        ret.UtnOneOfEmpty = docNode;
                        ret.UtnOneOfEmptyFolder = docNode.Parent;
                        int nPos = 0;
                        if (docNode.Parent != null)
                        {
                            foreach (UltraTreeNode sibling in docNode.Parent.Nodes)
                            {
                                if (sibling.Visible)
                                    nPos++;
                                if (sibling == docNode)
                                    break;
                            }
                        }
                        ret.UtnOneOfEmptyVisiblePosition = nPos;
                    }
                    continue;
                }
                ret.StrlDocIDs.Add(docNode.Key);
            }
            return ret;
        }

        private void ShowEmptyDocWarning(string sCaption, UltraTreeNode utnEmpty, int? nVisiblePosition)
        {
            string sFolder = utnEmpty.Parent != null ? utnEmpty.Parent.Text : "";
            MessageBox.Show(this, string.Format("Die Auswahl enthält eine Heftung ohne Seiten (Mappe \"{0}\", Position {1}).\nBitte entfernen Sie leere Heftungen vor dem Versand.",
                sFolder, nVisiblePosition.HasValue ? nVisiblePosition.Value.ToString() : "?"), sCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ThmbTree.SelectedNodes.Clear();
            utnEmpty.Selected = true;
            utnEmpty.BringIntoView();
        }

        private void ShowWarnig4Job_EmptyDoc(UltraTreeNode utnOneOfEmpty, int? nVisiblePosition)
        {
            ShowEmptyDocWarning("JobServer", utnOneOfEmpty, nVisiblePosition);
        }

        private void ShowWarnig4Vorgang_EmptyDoc(UltraTreeNode utnOneOfEmpty, int? nVisiblePosition)
        {
            ShowEmptyDocWarning("Vorgang", utnOneOfEmpty, nVisiblePosition);
        }

        private void ShowNoDocMsg(string sCaption)
        {
            MessageBox.Show(this, "Die Auswahl enthält keine Heftungen.", sCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Asks the job server whether the mandant has a job server licence. The result carries the
        /// reason when it is false.
        /// </summary>
        private BoolResult CanMandantSendJob()
        {
            try
            {
                ServerInfo srvInfo = UAWCF.GetServerInfo(_StackManager.SystemContext.Data.DBContext.ConnStrUD, WCFServerType.WCFJobServer, _StackManager.SystemContext.Data.DBContext.DbType);
                UAWCF wcf = new UAWCF(srvInfo);
                try
                {
                    BoolResult res = wcf.CanMandantSendJobs(Context.MandantContext.Data.MandantNr, Context.MandantContext.Data.Kanzlei);
                    if (res == null)
                        return new BoolResult(false, "Der JobServer hat keine Antwort gegeben.");
                    if (res.Error == null && !res.Result)
                        res.Error = new CManageError("Für diesen Mandanten ist keine JobServer Lizenz zugeordnet.");
                    return res;
                }
                finally
                {
                    wcf.Disconnect();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Es ist ein Problem beim Zugriff auf den JobServer aufgetreten: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts the analysis of the folders as job server jobs (like DoOCRFolderThroughJobSrv for
        /// OCR) and takes them out of the selection.
        /// </summary>
        private void DoAnalyseFolderThroughJobSrv(string[] strFolderIDsArr)
        {
            if (strFolderIDsArr == null)
                return;
            if (Context.Modul == UniarchModul.ADMIN)
            {
                BoolResult res = CanMandantSendJob();
                if (!res.Result)
                {
                    MessageBox.Show(res.Error?.ErrorMsg, "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            StringBuilder sbErrors = new StringBuilder();
            foreach (string sFolderId in strFolderIDsArr)
            {
                try
                {
                    KeyValuePair<string, string> kvp = _stapel.StartAutoJobFunktion(sFolderId, NodeType.MAPPE, AutoJobType.AUTO_ANALYSE);
                    if (kvp.Key == "FEHLER")
                        throw new Exception(kvp.Value);
                }
                catch (Exception ex)
                {
                    sbErrors.AppendLine(string.Format(" MappeGuId:{0} Fehler:{1}{2}", sFolderId, Environment.NewLine, ex.Message));
                }
            }
            ExcludeFromSelectCollection(strFolderIDsArr);
            if (sbErrors.Length > 0)
                MessageBox.Show(this, "Fehler beim DoAnalyseFolderThroughJobSrv." + Environment.NewLine + sbErrors.ToString());
        }

        /// <summary>
        /// The file conversion of "Standard (voreingestellte Konvertierung)": null lets the import
        /// use the colour type set for the mandant and user.
        /// </summary>
        private AdjustColorType? GetAdjustColorType()
        {
            return null;
        }

        private CapContext GetCapContext()
        {
            return new CapContext(Context.Modul, new List<LicenseModel>(AllowedLicenseModels), Context.SystemContext, Context.UserContext, Context.MandantContext);
        }

        #endregion

        #region Workflows

        /// <summary>
        /// Starts a workflow on the documents of the selection: the standard workflow of the module,
        /// the workflow of the creditor, or one chosen in the start dialog (CStack shows it).
        /// </summary>
        private void StartWorkflow(UAContainerType nodeType, WorkflowManager.WorkflowSelector selector)
        {
            string[] docIds = GetDocIdsForWorkflow(nodeType);
            if (docIds == null)
                return;
            StartWorkflowResult[] results;
            try
            {
                results = _stapel.DMSWorkflowServiceProcessOnDocuments(docIds, selector, Modul, "");
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShowWorkflowResults(results);
        }

        private void StartStandardWorkflow(UAContainerType nodeType)
        {
            bool bUC = Modul == UniarchModul.UC || Modul == UniarchModul.UVStapelVerw_UC;
            StartWorkflow(nodeType, bUC ? WorkflowManager.WorkflowSelector.StdUC : WorkflowManager.WorkflowSelector.StdUD);
        }

        /// <summary>
        /// Workflow with an external user: the user and workflow are chosen in DlgStartExternUserWorkflow.
        /// </summary>
        private void StartWorkflowWithExternUser(UAContainerType nodeType)
        {
            string[] docIds = GetDocIdsForWorkflow(nodeType);
            if (docIds == null)
                return;
            using (UACommonDlg.DlgStartExternUserWorkflow dlg = new UACommonDlg.DlgStartExternUserWorkflow(Context.MandantContext, Modul))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK || dlg.SelectedWorkflow == null || dlg.SelectedExternUser == null)
                    return;
                try
                {
                    ShowWorkflowResults(_stapel.DMSWorkflowServiceProcessOnDocuments(docIds, dlg.SelectedWorkflow.WF_ID, dlg.Anmerkung, dlg.SelectedExternUser));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Folder dependent workflows (UC): each document starts the workflow named like its target
        /// archive folder (ZielARO).
        /// </summary>
        private void StartFolderDependentWorkflow(UAContainerType nodeType)
        {
            string[] docIds = GetDocIdsForWorkflow(nodeType);
            if (docIds == null)
                return;
            List<StartWorkflowResult> results = new List<StartWorkflowResult>();
            foreach (string sDocId in docIds)
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID(sDocId);
                if (doc == null || string.IsNullOrEmpty(doc.ZielARO))
                {
                    results.Add(new StartWorkflowResult { DocId = sDocId, Error = StartWorkflowResult.WorkflowError.WORKFLOW_NOT_ASSIGNED });
                    continue;
                }
                try
                {
                    results.AddRange(_stapel.DMSWorkflowServiceProcessOnDocumentsByWFName(new string[] { sDocId }, doc.ZielARO, "Start ordnerabhängigen Workflow", ""));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "UC ordnerabhängige Workflows", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            ShowWorkflowResults(results.ToArray());
        }

        private string[] GetDocIdsForWorkflow(UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
                return null;
            RetSelect4SendAsWithWarningCheck retS = GetSelect4SendAsWithWarningCheck(nodeType);
            if (retS.UtnOneOfEmpty != null)
            {
                ShowEmptyDocWarning("Workflow", retS.UtnOneOfEmpty, retS.UtnOneOfEmptyVisiblePosition);
                return null;
            }
            if (retS.StrlDocIDs.Count == 0)
            {
                ShowNoDocMsg("Workflow");
                return null;
            }
            return retS.StrlDocIDs.ToArray();
        }

        private void ShowWorkflowResults(StartWorkflowResult[] results)
        {
            if (results == null)
                return;
            StringBuilder sbErrors = new StringBuilder();
            int nStarted = 0;
            foreach (StartWorkflowResult res in results)
            {
                if (res == null)
                    continue;
                if (res.WFID != Guid.Empty || res.Error == StartWorkflowResult.WorkflowError.NONE)
                {
                    nStarted++;
                    continue;
                }
                if (res.Error == StartWorkflowResult.WorkflowError.CANCELD)
                    continue;
                CCapUDDocument doc = string.IsNullOrEmpty(res.DocId) ? null : _StackManager.GetDocumentFromID(res.DocId);
                sbErrors.AppendLine(string.Format("{0}: {1}", doc != null ? doc.Name : res.DocId, WorkflowManager.GetWorkflowErrorString(res.Error)));
            }
            if (sbErrors.Length > 0)
                MessageBox.Show(this, string.Format("{0} Heftung(en) versendet.\n\nFehler beim Senden des Workflows:\n{1}", nStarted, sbErrors), "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (nStarted > 0)
                MessageBox.Show(this, string.Format("{0} Heftung(en) versendet.", nStarted), "Workflow", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region E-Mail, Save as, attachments

        /// <summary>
        /// Sends the page files of the selection with the mail client.
        /// </summary>
        private void SendAsEMail(UAContainerType nodeType)
        {
            List<CPage> pages = GetPagesOfSelection(nodeType);
            if (pages.Count == 0)
            {
                ShowNoDocMsg("E-Mail");
                return;
            }
            string sDir = Path.Combine(Context.UserContext.Data.DEF_TMP, "ARCVIEW", "Mail_" + Guid.NewGuid().ToString("N").ToUpper());
            Directory.CreateDirectory(sDir);
            StringBuilder sbFiles = new StringBuilder();
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (CPage page in pages)
                {
                    if (page.DocFile == null)
                        continue;
                    string sPageDir = Path.Combine(sDir, page.Data.SYS_ID);
                    Directory.CreateDirectory(sPageDir);
                    FileInfo fi = page.DocFile.GetFileTrueName(sPageDir);
                    if (fi != null)
                        sbFiles.Append(fi.FullName).Append(";");
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (sbFiles.Length == 0)
                return;
            Email email = new Email();
            email.Login(Handle);
            email.SendDocuments(sbFiles.ToString());
            email.Logout();
        }

        /// <summary>
        /// Copies the page files of the selection under their file names into a chosen folder.
        /// </summary>
        private void SaveAs(UAContainerType nodeType)
        {
            List<CPage> pages = GetPagesOfSelection(nodeType);
            if (pages.Count == 0)
            {
                ShowNoDocMsg("Speichern unter");
                return;
            }
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = "Zielordner wählen";
                if (Directory.Exists(Context.UserContext.Data.Dir_FileAdd))
                    fbd.SelectedPath = Context.UserContext.Data.Dir_FileAdd;
                if (fbd.ShowDialog(this) != DialogResult.OK)
                    return;
                int nSaved = 0;
                List<string> lstErrors = new List<string>();
                Cursor = Cursors.WaitCursor;
                try
                {
                    foreach (CPage page in pages)
                    {
                        UA_BYTEFILE file = page.DocFile != null ? page.DocFile.GetFile() : null;
                        if (file == null || file.FileBytes == null)
                        {
                            lstErrors.Add(page.DocFile != null && page.DocFile.Data != null ? page.DocFile.Data.DATEINAME : page.Data.SYS_ID);
                            continue;
                        }
                        string sName = Path.GetFileName(page.DocFile.Data.DATEINAME);
                        if (string.IsNullOrEmpty(Path.GetExtension(sName)) && !string.IsNullOrEmpty(page.DocFile.Data.EXTENSION))
                            sName += "." + page.DocFile.Data.EXTENSION.TrimStart('.');
                        File.WriteAllBytes(GetFreePath(fbd.SelectedPath, sName), file.FileBytes);
                        nSaved++;
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                string sMsg = string.Format("{0} Datei(en) gespeichert.", nSaved);
                if (lstErrors.Count > 0)
                    sMsg += "\n\nNicht gespeichert:\n" + string.Join("\n", lstErrors);
                MessageBox.Show(this, sMsg, "Speichern unter", MessageBoxButtons.OK, lstErrors.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// sName in sDir, or with " (n)" before the extension when that file exists.
        /// </summary>
        private static string GetFreePath(string sDir, string sName)
        {
            string sPath = Path.Combine(sDir, sName);
            for (int n = 1; File.Exists(sPath); n++)
                sPath = Path.Combine(sDir, string.Format("{0} ({1}){2}", Path.GetFileNameWithoutExtension(sName), n, Path.GetExtension(sName)));
            return sPath;
        }

        /// <summary>
        /// Saves the original file of the page (the attachment it holds) under its file name.
        /// </summary>
        private void SavePageAsAttachment()
        {
            if (m_dicSelectedPagesExtra.Count != 1)
                return;
            CPage page = _StackManager.GetPageFromID(m_dicSelectedPagesExtra.Keys.First());
            UA_BYTEFILE file = page != null && page.DocFile != null ? page.DocFile.GetFile() : null;
            if (file == null || file.FileBytes == null)
            {
                MessageBox.Show(this, "Die Datei der Seite konnte nicht gelesen werden.", "Als Anhang speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.FileName = Path.GetFileName(page.DocFile.Data.DATEINAME);
                if (Directory.Exists(Context.UserContext.Data.Dir_FileAdd))
                    sfd.InitialDirectory = Context.UserContext.Data.Dir_FileAdd;
                if (sfd.ShowDialog(this) == DialogResult.OK)
                    File.WriteAllBytes(sfd.FileName, file.FileBytes);
            }
        }

        /// <summary>
        /// Appends chosen files as pages to the selected writable documents.
        /// </summary>
        private void AddAttachment()
        {
            List<CCapUDDocument> docs = GetDocsOfSelection(UAContainerType.Document).Where(d => !d.ReadOnly && !d.DOCFIX).ToList();
            if (docs.Count == 0)
                return;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.Filter = "Alle Dateien (*.*)|*.*";
                if (Directory.Exists(Context.UserContext.Data.Dir_FileAdd))
                    ofd.InitialDirectory = Context.UserContext.Data.Dir_FileAdd;
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                List<string> lstErrors = new List<string>();
                foreach (CCapUDDocument doc in docs)
                    doc.AddFile(ofd.FileNames.ToList(), true, ref lstErrors, Context.SystemContext.Resources.UAPasswdDialog);
                if (lstErrors.Count > 0)
                    MessageBox.Show(this, "Folgende Dateien konnten nicht hinzugefügt werden:\n" + string.Join("\n", lstErrors.Distinct()), "Anhang", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Loads a ZUGFeRD invoice into the folder the menu was opened on.
        /// </summary>
        private void AddZUGFeRD()
        {
            CFolder folder = m_cmsTreeOpenningNode != null ? _StackManager.GetFolderFromID(m_cmsTreeOpenningNode.Key) : null;
            if (folder == null)
                return;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = "ZUGFeRD|*.pdf;*.xml";
                if (Directory.Exists(Context.UserContext.Data.Dir_FileAdd))
                    ofd.InitialDirectory = Context.UserContext.Data.Dir_FileAdd;
                if (ofd.ShowDialog(this) != DialogResult.OK)
                    return;
                string sErr;
                folder.AddZUGFerdFile(ofd.FileName, out sErr, true);
                if (!string.IsNullOrEmpty(sErr))
                    MessageBox.Show(this, sErr, "ZUGFeRD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Exports and checks

        /// <summary>
        /// Writes the stack, the selected folders or documents into an exchange file (UDD2).
        /// </summary>
        private void ExportAsUDD2(UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
                return;
            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                sfd.Filter = "Austauschdatei (*.udd2)|*.udd2";
                sfd.FileName = (_stapel.Name ?? "Export") + ".udd2";
                if (sfd.ShowDialog(this) != DialogResult.OK)
                    return;
                string sTempDir = Path.Combine(Context.UserContext.Data.DEF_TMP, "UDD2_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(sTempDir);
                bool bUC = Modul == UniarchModul.UC || Modul == UniarchModul.UVStapelVerw_UC;
                CUDD2 udd = new CUDD2(Context.SystemContext, Context.UserContext, Context.MandantContext, sTempDir, _StackManager.ExternFibu, true, bUC ? UniarchModul.UC : UniarchModul.UD);
                bool bOk = false;
                string sMessage = "";
                Cursor = Cursors.WaitCursor;
                try
                {
                    switch (nodeType)
                    {
                        case UAContainerType.Stack:
                            bOk = bUC ? udd.ExportStapelUC(_stapel, sfd.FileName) : udd.ExportStapelUD(_stapel, sfd.FileName);
                            break;
                        case UAContainerType.Folder:
                            bOk = bUC ? udd.ExportFoldersUC(GetSelectedFolders(), sfd.FileName) : udd.ExportFoldersUD(GetSelectedFolders(), sfd.FileName);
                            break;
                        case UAContainerType.Document:
                            CCapUDDocument[] docs = GetDocsOfSelection(UAContainerType.Document).ToArray();
                            bOk = (bUC ? udd.ExpDocumentsUC(docs, sfd.FileName, out sMessage) : udd.ExpDocumentsUD(docs, sfd.FileName, out sMessage)) > 0;
                            break;
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                MessageBox.Show(this, bOk ? string.Format("Export abgeschlossen ({0} Heftung(en)).", udd.ExportedDocCounter)
                    : "Der Export ist fehlgeschlagen." + (string.IsNullOrEmpty(sMessage) ? "" : "\n\n" + sMessage),
                    "Export UDD2", MessageBoxButtons.OK, bOk ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Exports the stack, the selected folders or documents as XML into a chosen folder.
        /// </summary>
        private void ExportAsXML(UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
                return;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog(this) != DialogResult.OK)
                    return;
                CExportXMLAll exp = new CExportXMLAll(Context.SystemContext, Context.MandantContext, Context.UserContext, fbd.SelectedPath, _StackManager.ExternFibu, false, true);
                bool bOk = false;
                Cursor = Cursors.WaitCursor;
                try
                {
                    switch (nodeType)
                    {
                        case UAContainerType.Stack: bOk = exp.ExpStapel(_stapel); break;
                        case UAContainerType.Folder: bOk = exp.ExpFolders(GetSelectedFolders()); break;
                        case UAContainerType.Document: bOk = exp.ExpDocuments(GetDocsOfSelection(UAContainerType.Document).ToArray()); break;
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                MessageBox.Show(this, bOk ? "Export abgeschlossen." : "Der Export ist fehlgeschlagen.", "Export XML", MessageBoxButtons.OK, bOk ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Checks the e-invoices of the selection with the KoSIT validator.
        /// </summary>
        private void ValidateXRKosit(UAContainerType nodeType)
        {
            CCapUDDocument[] docs = GetDocsOfSelection(nodeType).Where(d => d.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG || d.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD).ToArray();
            if (docs.Length == 0)
            {
                MessageBox.Show(this, "Die Auswahl enthält keine E-Rechnungen.", "Validieren (E-Rechnung)", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string[] filesWithError;
            Cursor = Cursors.WaitCursor;
            try
            {
                _stapel.DoCheckERechnungKosit(out filesWithError, docs);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            if (filesWithError != null && filesWithError.Length > 0)
                MessageBox.Show(this, "Fehler bei der Validierung:\n" + string.Join("\n", filesWithError), "Validieren (E-Rechnung)", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            _StackManager.OnBringInToViewKoSITTab();
        }

        /// <summary>
        /// Shows the invoice check report of the documents of the selection.
        /// </summary>
        private void ShowRechnungsPruefung(UAContainerType nodeType)
        {
            if (nodeType == UAContainerType.Stack)
            {
                _stapel.ShowRechnugsPruefung(_StackManager.ExternFibu);
                return;
            }
            string[] docIds = GetDocsOfSelection(nodeType).Select(d => d.Guid).ToArray();
            if (docIds.Length == 0)
                return;
            new CRPMessages(Context.SystemContext, Context.UserContext, Context.MandantContext, _StackManager.ExternFibu).ShowPruefBericht(docIds);
        }

        /// <summary>
        /// Checks whether the invoice number was read on every page of the selected document.
        /// </summary>
        private void CheckRechnungsNr()
        {
            if (m_dicSelectedDocumentsExtra.Count != 1)
                return;
            CCapUDDocument doc = _stapel.GetDocumentFromID(m_dicSelectedDocumentsExtra.Keys.First());
            if (doc == null)
                return;
            if (doc.RNrOnEachPage())
                MessageBox.Show(this, "Die Rechnungsnummer wurde auf jeder Seite gefunden.", "Rechnungsnr.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(this, "Die Rechnungsnummer wurde nicht auf jeder Seite gefunden.", "Rechnungsnr.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Stack and folder maintenance

        /// <summary>
        /// Sets the target archive of the stack, the selected folder or the selected documents.
        /// </summary>
        private void SetArchive(UAContainerType nodeType)
        {
            using (UACommonDlg.DlgSetArchiv dlg = new UACommonDlg.DlgSetArchiv(GetCapContext()))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK || string.IsNullOrEmpty(dlg.SelectedAro))
                    return;
                Cursor = Cursors.WaitCursor;
                try
                {
                    switch (nodeType)
                    {
                        case UAContainerType.Stack:
                            _stapel.SetArchiv(dlg.SelectedAro, dlg.AllowOverride);
                            break;
                        case UAContainerType.Folder:
                            using (OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                            {
                                con.Open();
                                foreach (CFolder folder in GetSelectedFolders())
                                    folder.SetArchiv(dlg.SelectedAro, dlg.AllowOverride, con);
                            }
                            break;
                        case UAContainerType.Document:
                            foreach (CCapUDDocument doc in GetDocsOfSelection(UAContainerType.Document))
                                doc.SetArchiv(dlg.SelectedAro, dlg.AllowOverride);
                            break;
                    }
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Deletes the documents with the given state from the stack or the selected folders.
        /// </summary>
        private void DeleteDocsWithState(UAContainerType nodeType, CStack.StackDocToDeleteStateEnum state)
        {
            string sState = state == CStack.StackDocToDeleteStateEnum.ARCHIVED ? "Archiviert"
                : (state == CStack.StackDocToDeleteStateEnum.DMS_EXPORTED ? "Exportiert DMS" : "Exportiert FiBu");
            if (MessageBox.Show(this, string.Format("Sollen alle Heftungen mit Status {0} gelöscht werden?", sState), "Heftungen löschen",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                if (nodeType == UAContainerType.Stack)
                    _stapel.DeleteDocsWhithState(state);
                else
                    foreach (CFolder folder in GetSelectedFolders())
                        folder.DeleteDocsWhithState(state);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// "Stapel leeren": deletes every document of the stack; the folders stay.
        /// </summary>
        private void ClearStack()
        {
            string[] docIds = GetDictAllDocsFromStack().Keys.ToArray();
            if (docIds.Length == 0)
                return;
            if (MessageBox.Show(this, string.Format("Sollen alle {0} Heftungen des Stapels gelöscht werden?", docIds.Length), "Stapel leeren",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Cursor = Cursors.WaitCursor;
            try
            {
                _StackManager.DeleteDocumentFromID(docIds);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Merges the selected folders into one new folder named by the user.
        /// </summary>
        private void MergeFolders()
        {
            string[] folderIds = m_dicSelectedFolderExtra.Keys.ToArray();
            if (folderIds.Length < 2)
                return;
            string sName;
            using (global::UACommonDlg.DlgNewName dlg = new global::UACommonDlg.DlgNewName())
            {
                dlg.Init("Zusammenführen", "Name der neuen Mappe:", 63);
                dlg.OldName = m_dicSelectedFolderExtra.Values.First().Text;
                if (dlg.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dlg.NewName))
                    return;
                sName = dlg.NewName;
            }
            string sReport;
            BoolResult res = _stapel.MergeFolder(folderIds, sName, out sReport);
            if (!BoolResult.ToBool(res))
                MessageBox.Show(this, res != null && res.Error != null ? res.Error.ErrorMsg : "Die Mappen konnten nicht zusammengeführt werden.", "Zusammenführen", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (!string.IsNullOrEmpty(sReport))
                MessageBox.Show(this, sReport, "Zusammenführen", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// "Anfrage abschließen" of an assistant folder: it becomes a normal folder of the stack.
        /// </summary>
        private void CloseRequestFolder()
        {
            if (m_dicSelectedFolderExtra.Count != 1)
                return;
            CFolder folder = _StackManager.GetFolderFromID(m_dicSelectedFolderExtra.Keys.First());
            if (folder == null)
                return;
            if (MessageBox.Show(this, string.Format("Soll die Anfrage \"{0}\" abgeschlossen werden?", folder.Name), "Anfrage abschließen",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            folder.Edit(_stapel.Guid, folder.Name, folder.Pos, FolderTypes.NORMAL);
            buildTree();
        }

        /// <summary>
        /// Loads the files waiting in the watched paths into the stack and removes them there.
        /// </summary>
        private void LoadWatchedFiles()
        {
            if (_dicDirFiles == null)
                return;
            List<string> files = _dicDirFiles.Values.SelectMany(l => l).Where(File.Exists).ToList();
            if (files.Count > 0)
                _stapel.AddFile(files, true, true);
            AlertWatchFiles(new Dictionary<string, List<string>>());
        }

        #endregion
    }
}
