#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.Odbc;

using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTabControl;

using UAManagement;
using UAManagement.Capture;
using UAManagement.CustomFilter;
using UADb;
using System.Text.RegularExpressions;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.UACommonUD;
using Dralalio.UACommonDlg;

#endregion

namespace Dralalio.Thmb
{
    /// <summary>
    /// Realisiert ein Steuerelement zum anzeigen von Thumnail-Vorschaubilder
    /// </summary>
    public partial class UAThmbCtrl : common_cs.UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        #region Event handler

        private void tsmiJobAktionCancel_Click(object sender, EventArgs e)
        {
            // The node is looked up at the point where the mouse was pressed to open the menu, not
            // at the current cursor position; null means no node lies at that point any more.
            UltraTreeNode node = ThmbTree.GetNodeFromPoint(this.ptMouseDownOrig);

            if (node == null)
            {
                System.Windows.Forms.MessageBox.Show(this, "Der Knoten existiert nicht mehr.", "Aktion abbrechen");
                return;
            }

            // Filled by the cancel call's out parameter and reused as the dialog text for the
            // error, not-found and OK results alike.
            string strErrorMsg = null;

            // The connection is only needed to load the folder or document record; the using block
            // closes it on every path, including the early returns.
            using (OdbcConnection OdbcConnUD = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                OdbcConnUD.Open();

                if (node is FolderNode || node is DocumentNode)
                {
                    // Stays UNDEFINED if no cancel call is made; the switch below has no default,
                    // so UNDEFINED or any unlisted result shows nothing.
                    CStack.CancelWorkingAutoJobRes cancelRetode = CStack.CancelWorkingAutoJobRes.UNDEFINED;
                    string showErrorMsg = "Keine Aktion konnte auf diesen Knoten abgebrochen werden.";

                    if(node is FolderNode)
                    {
                        UAManagement.Capture.FolderInfo folder = Folder.GetById((node as FolderNode).DBUId, OdbcConnUD);

                        // An empty or whitespace WORKING_JOB_ID means the folder has no running
                        // job, so the generic message is shown and no cancel request is sent.
                        if (string.IsNullOrWhiteSpace(folder.WORKING_JOB_ID))
                        {
                            System.Windows.Forms.MessageBox.Show(this, showErrorMsg, "Aktion abbrechen");
                            return;
                        }

                        // The job id is sent with the user abbreviation and the base system
                        // context; the node kind is passed as MAPPE here and as HEFTUNG for
                        // documents.
                        cancelRetode = CStack.CancelWorkingAutoJobFunction(folder.WORKING_JOB_ID, this.Context.UserContext.Data.StrKuerzel, this.Context.SystemContext.Data.GetBaseSystemContext(), NodeType.MAPPE, out strErrorMsg);
                    }
                    else
                    {
                        UAManagement.Capture.CDocumentData doc = Document.GetById((node as DocumentNode).DBUId, OdbcConnUD);

                        // Same check as for folders: a document without a working job id gets the
                        // generic message and no cancel request.
                        if (string.IsNullOrWhiteSpace(doc.WORKING_JOB_ID))
                        {
                            System.Windows.Forms.MessageBox.Show(this, showErrorMsg, "Aktion abbrechen");
                            return;
                        }


                        cancelRetode = CStack.CancelWorkingAutoJobFunction(doc.WORKING_JOB_ID, this.Context.UserContext.Data.StrKuerzel, this.Context.SystemContext.Data.GetBaseSystemContext(), NodeType.HEFTUNG, out strErrorMsg);

                    }


                    switch (cancelRetode)
                    {
                        // On these errors only the message from the cancel call is shown; the
                        // container is left untouched.
                        case CStack.CancelWorkingAutoJobRes.UNKNOWN_ERROR:
                        case CStack.CancelWorkingAutoJobRes.NO_JOB_SERVER_CONNECTION:
                            {                                
                                MessageBox.Show(strErrorMsg, "Job abbrechen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                        // A job that has already finished is reported and the container is kept.
                        case CStack.CancelWorkingAutoJobRes.JOB_COMPLETED:
                            {
                                MessageBox.Show("Der Job ist bereits fertiggestellt.", "Job abbrechen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }

                        // When the job is missing or already fetched, deleting the container is
                        // offered; only a Yes answer deletes it, by the node's DBUId.
                        case CStack.CancelWorkingAutoJobRes.JOB_NOT_FOUND:
                        case CStack.CancelWorkingAutoJobRes.JOB_IS_FETCHED:
                            {

                                if (MessageBox.Show(strErrorMsg + " " + Environment.NewLine + "Wollen Sie den Container löschen?", "Job abbrechen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    if (node is FolderNode)
                                    {
                                        StapelManager.DeleteFolderFromID((node as FolderNode).DBUId);
                                    }
                                    else
                                    {
                                        StapelManager.DeleteDocumentFromID((node as DocumentNode).DBUId);
                                    }
                                }
                               
                                break;
                            }

                        // After a successful cancel the container is deleted without asking; the
                        // message from the cancel call is shown first.
                        case CStack.CancelWorkingAutoJobRes.OK:
                            {
                                MessageBox.Show(strErrorMsg,"Job abbrechen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                if (node is FolderNode)
                                {
                                    StapelManager.DeleteFolderFromID((node as FolderNode).DBUId);
                                }
                                else
                                {
                                    StapelManager.DeleteDocumentFromID((node as DocumentNode).DBUId);
                                }

                                break;
                            }
                    }

                }
                else
                {
                    // Any node that is neither a folder nor a document node gets the same refusal
                    // message.
                    System.Windows.Forms.MessageBox.Show(this, "Keine Aktion konnte auf diesen Knoten abgebrochen werden.", "Aktion abbrechen");
                    return;                    
                }

            }
        }

        private void TsmiShowChainDocs_Click(object sender, EventArgs e)
        {

            // Acts only when exactly one document is selected; with zero or several selected the
            // click does nothing.
            if (this.m_dicSelectedDocumentsExtra.Count == 1)
            {
                // The dictionary key of the single selected entry is used as the document ID for
                // the lookup on the stack.
                UAManagement.BoolResult res = this._stapel.GetDocumentFromID(this.m_dicSelectedDocumentsExtra.First().Key).ShowChainedDocs();
                // A message appears only when the result is false and carries an Error object; a
                // false result without Error is silent.
                if (!UAManagement.BoolResult.ToBool(res) && res.Error != null)
                {
                    System.Windows.Forms.MessageBox.Show(res.Error.ErrorMsg, DlgShowChainedDocs.GetTitel());
                }               
            }
        }

        private void TsmiAddNewFromGetMyInvoices_Stack_Click(object sender, EventArgs e)
        {
            this._stapel.AddFilesFromGMI();                
        }

        /// <summary>
        /// The single and multi-select export entries pass the same container type, because
        /// ExportToGetMyInvoice reads the selection dictionaries itself.
        /// </summary>
        private void TsmiExportAsGetMyInvoices_Stack_Click(object sender, EventArgs e)
        {            
            this.ExportToGetMyInvoice(UAContainerType.Stack);
        }
        
        private void TsmiExportAsGetMyInvoices_Folder_Click(object sender, EventArgs e)
        {
            this.ExportToGetMyInvoice(UAContainerType.Folder);
        }

        private void tsmiExportAsGetMyInvoice_Folder_Mult_Click(object sender, EventArgs e)
        {
            this.ExportToGetMyInvoice(UAContainerType.Folder);
        }
        
        private void TsmiExportAsGetMyInvoices_Doc_Mult_Click(object sender, EventArgs e)
        {
            this.ExportToGetMyInvoice(UAContainerType.Document);
        }

        private void TsmiExportAsGetMyInvoices_Doc_Click(object sender, EventArgs e)
        {
            this.ExportToGetMyInvoice(UAContainerType.Document);
        }

        private void ExportToGetMyInvoice(UAContainerType NodeType)
        { 
            // When the pre-processing check fails, the export is skipped entirely and no feedback
            // is shown here.
            if(!this.CheckBeforDocProcessing(NodeType))
            {
                return;
            }

            CExportGetMyInvoice exp = new CExportGetMyInvoice(this._StackManager.MandantContext, this._StackManager.ExternFibu, true);

            bool bRes = true;

            this.Cursor = Cursors.WaitCursor;

            // i is shared by the Folder and Document branches; only one branch runs per call, so
            // it always starts at 0.
            int i = 0;            
            switch (NodeType)
            {
                case UAContainerType.Stack:

                    // The stack export always uses the whole current stack, whatever is selected.
                    bRes = exp.ExpStapel(this._stapel);

                    break;

                case UAContainerType.Folder:
                    {
                        // The array is sized to the selection count and filled in the dictionary's
                        // enumeration order, each node's Key resolved to its folder.
                        CFolder[] Folder = new CFolder[m_dicSelectedFolderExtra.Count];

                        foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                        {
                            Folder[i] = this._StackManager.GetFolderFromID(utn.Key);                            
                            i++;
                        }

                        bRes = exp.ExpFolders(Folder);
                    }
                    break;


                case UAContainerType.Document:
                    {
                        // Same pattern as for folders: one slot per selected document node,
                        // resolved by node Key.
                        CCapUDDocument[] Docs = new CCapUDDocument[m_dicSelectedDocumentsExtra.Count];

                        foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
                        {
                            Docs[i] = this._StackManager.GetDocumentFromID(utn.Key);                               
                            i++;
                        }

                        bRes = exp.ExpDocuments(Docs);
                    }
                    break;
            }
            // The wait cursor is restored before any result message is shown.
            this.Cursor = Cursors.Default;


            #region Feedback

            // A false result ends with a detail box holding the exporter's last error message; the
            // counters below are not reported then.
            if (!bRes)
            {
                common_cs.GUIControls.DetailMessageBox.ShowSizableWithDetails("Der Export in GetMyInvoices - Portal ist für mindestens ein Dokument fehlgeschlagen.", "Export nach GetMyInvoices", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, true,exp.GetLastErrorMsg(), false, 210, false, true);
                return;
            }

            // For example 3 of 5 exported documents produce a mismatch, so this text is shown
            // together with the last error details.
            string expMsg = string.Format("Es wurde {0} von {1} hochgeladen.", exp.ExportedDocCounter, exp.ToExportedDocCounter);

            if (exp.ExportedDocCounter != exp.ToExportedDocCounter)
            {
                common_cs.GUIControls.DetailMessageBox.ShowSizableWithDetails(expMsg, "Export nach GetMyInvoices", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, true, exp.GetLastErrorMsg(), false, 210, false, true);
            }
            else
            {
                // Wording depends on the count: 0 gives "kein Dokument", 1 gives "1 Dokument", 4
                // gives "4 Dokumente".
                string cInfo = exp.ExportedDocCounter == 0 ? "kein" : exp.ExportedDocCounter.ToString();
                string cWord = exp.ExportedDocCounter > 1 ? "Dokumente" : "Dokument";

                System.Windows.Forms.MessageBox.Show("Es wurde " + cInfo + " " + cWord + " hochgeladen.", "Export nach GetMyInvoices", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            #endregion

        }

        private void tsmiTootipZoomFactor_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current preview zoom; the chosen value is applied only
            // when the dialog closes with OK.
            DlgZoomFactor dlg = new DlgZoomFactor(this.Context.UserContext.Data.PreviewZoom, 5, 44);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The new factor is written to both the user context and m_nFactor.
                this.Context.UserContext.Data.PreviewZoom = dlg.ZoomFactor;
                this.m_nFactor = dlg.ZoomFactor;
            }
        }

        private void tsmiViewXRechnung_Doc_Click(object sender, EventArgs e)
        {
            // Stays true unless the viewer is started, in which case the selection hint below is
            // skipped.
            bool isMsg = true;

            string showMsg = "ZUGFeRD - Heftung";
            string txtUserFriend = "Als E-Rechnug extern anzeigen";

            // For stacks of type XR the hint and title use the e-invoice wording instead of the
            // ZUGFeRD wording.
            if (this._stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
            {
                showMsg = "E-Rechnung - Heftung";
                txtUserFriend = "Extern anzeigen";
            }

            ZUGPFeRDIndex res;
            // The viewer is used only when a saved index XML exists and its info carries non-empty
            // XML data.
            if(this.HasSavedZUGFeRDIndexXml(out res))
            {
                ZUGPFeRDIndexInfo info = res.GetInfoData();
                if (info != null && !string.IsNullOrEmpty(info.XMLData))
                {
                    // GetTempFileName creates a uniquely named empty file, into which the XML is
                    // written as UTF-8.
                    string tempPath = Path.GetTempFileName();
                    try
                    {
                        File.WriteAllText(tempPath, info.XMLData, System.Text.Encoding.UTF8);
                    }
                    catch(Exception)
                    { }

                    if (!string.IsNullOrEmpty(tempPath) && File.Exists(tempPath))
                    {
                        System.Diagnostics.Process myProcess2 = new System.Diagnostics.Process();
                        // The external viewer executable comes from the directory context; the
                        // temp path is quoted so paths with spaces arrive as one argument.
                        myProcess2.StartInfo.FileName = this.Context.SystemContext.Data.DirectoryContext.Exe.UAXRVIEWER;
                        myProcess2.StartInfo.Arguments = "\"" + tempPath + "\"";
                        if (myProcess2.StartInfo.Arguments != null)
                        {                            
                            myProcess2.Start();
                        }

                        isMsg = false;
                    }
                }
            }                        

            if(isMsg)
            {
                System.Windows.Forms.MessageBox.Show("Bitte Wählen Sie eine " + showMsg + " aus!", txtUserFriend, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            
        }

        private void tsmi_ShowCustomFilter_Click(object sender, EventArgs e)
        {
            // SetFilterFromTSMI is called before ShowCustomFilter, which reads
            // _DocFilter.ShowCustomFilter to decide visibility, and the result is recalculated
            // last.
            this.SetFilterFromTSMI();            
            this.ShowCustomFilter();
            this.UpdateCustomFilterResult();
        }               

        private void ShowCustomFilter()
        {
            // The combo box and text box are reset on every call, so hiding the filter bar also
            // drops the old selection and text.
            this.toolStripCustomFilter.Visible = this._DocFilter.ShowCustomFilter;

            this.toolStripComboBoxCustomFilter.SelectedItem = null;
            this.toolStripComboBoxCustomFilter.Items.Clear();

            this.toolStripTextBoxCustomFilter.Text = "";

            if (this._DocFilter.ShowCustomFilter)
            {
                try
                {
                    // Filters are loaded for the current module number, the base system context
                    // and the user abbreviation; if loading throws, the combo box stays empty and
                    // the exception details are shown.
                    List<CustomFilter> cFilters = CustomFilterHelper.GetFilters((int)this.Context.Modul,this.Context.SystemContext.Data.GetBaseSystemContext(),this.Context.UserContext.Data.StrKuerzel);
                    this.toolStripComboBoxCustomFilter.Items.AddRange(cFilters.ToArray());
                }
                catch (Exception exc)
                {
                    common_cs.GUIControls.DetailMessageBox.Show("Die Index-Filter konnten nicht initialisiert werden.", "Index-Filter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true, exc.ToString(), false, true);
                }
            }
        }

        private void toolStripTextBoxCustomFilter_KeyUp(object sender, KeyEventArgs e)
        {
            // Every key release reruns the filter query and rebuilds the tree.
            this.UpdateCustomFilterResult();
        }

        private void toolStripComboBoxCustomFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateCustomFilterResult();
        }

        private void UpdateCustomFilterResult()
        {
            // SelectedItem is null when no filter is chosen, which sends the method to the
            // clearing branch.
            CustomFilter cFilter = this.toolStripComboBoxCustomFilter.SelectedItem as CustomFilter;

            // A query runs only with both a chosen filter and non-blank text; otherwise the
            // previous result list is emptied.
            if (cFilter != null && !string.IsNullOrWhiteSpace(this.toolStripTextBoxCustomFilter.Text))
            {
                // The text is stored in the selected filter object itself, so that combo item
                // keeps the last entered value.
                cFilter.FilterValue =this.toolStripTextBoxCustomFilter.Text;

                try
                {
                    // Only documents of the current stack, identified by its Guid, are searched;
                    // if the query throws, _lCustomFilterResult keeps its previous contents.
                    this._lCustomFilterResult = CustomFilterHelper.GetFilteredDocIDs(this.Context.SystemContext.Data.DBContext.ConnStrUD,this._stapel.Guid, new List<CustomFilter>() { cFilter}, true);
                }
                catch (Exception exc)
                {
                    common_cs.GUIControls.DetailMessageBox.Show("Es gab einen Fehler bei der Anwednung der Index-Filter.", "Index-Filter", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, true, exc.ToString(), false, true);
                }
            }
            else
            {
                this._lCustomFilterResult.Clear();
            }
            
            // The tree is rebuilt in every case, after a new result, a cleared result or an error.
            this.buildTree();
        }

        private void toolStripButtonClearCustomFilter_Click(object sender, EventArgs e)
        {
            // Emptying the text makes UpdateCustomFilterResult take its clearing branch, which
            // removes the filter result and rebuilds the tree.
            this.toolStripTextBoxCustomFilter.Text = "";
            this.UpdateCustomFilterResult();
        }

        #endregion

        private void tsmiResetError_Folder_Click(object sender, EventArgs e)
        {
            // Resets only when exactly one folder is selected; several or none leave everything
            // unchanged.
            if (this.m_dicSelectedFolderExtra.Count== 1)
            {
                FolderNode fNode = GetFirstFolderFromSelectedFolders();
                if (fNode != null)
                {
                    // The folder is looked up on the stack by the node key; a missing folder is
                    // skipped silently.
                    CFolder cFolder = this.Stapel.GetFolderFromID( fNode.Key);
                    if (cFolder != null)
                    {
                        cFolder.ResetError();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry in the dictionary's enumeration order if it is a FolderNode; a
        /// null or empty dictionary, or a non-folder first entry, gives null.
        /// </summary>
        private FolderNode GetFirstFolderFromSelectedFolders()
        {
            if (this.m_dicSelectedFolderExtra != null && m_dicSelectedFolderExtra.Count > 0)
            {
                KeyValuePair<string, UltraTreeNode> kvp = this.m_dicSelectedFolderExtra.FirstOrDefault();
                if (kvp.Value != null && kvp.Value is FolderNode)
                {
                    return kvp.Value as FolderNode;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        private void tsmi_SaveAsPDFPortfolioMultiSelect_Folder_Click(object sender, EventArgs e)
        {
            string strPath = "";
            bool useOriginalColor = false;

            List<CCapUDDocument> eRechnungenToDel = new List<CCapUDDocument>();

            // In DocArchiv the e-invoice documents of all selected folders are collected first; if
            // there is any, the count is shown and nothing is saved.
            if (this.Context.Modul == common_cs.UniarchModul.DocArchiv)
            {
                foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                {
                    CCapUDDocument[] docs = this._StackManager.GetFolderFromID(utn.Key).ItemCollection.Cast<CCapUDDocument>().Where(c => c.RG_Art == DocContainerArt.XRECHNUNG).ToArray();
                    eRechnungenToDel.AddRange(docs);
                }

                if (eRechnungenToDel.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Es befinden sich in der Auswahl {0} E-Rechnungen.\n\r\n\rDer Vorgang wird abgebrochen!.",eRechnungenToDel.Count), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // The dialog fills the target folder and the colour option by ref; if it returns
            // false, nothing is saved.
            if (SpawnSaveAsPDFPortfolioDlg(ref strPath, ref useOriginalColor))
            {
                if (this.Context.Modul == common_cs.UniarchModul.DocArchiv)
                {
                    try
                    {
                        // Two progress bars: the first steps once per folder plus once after
                        // portfolio creation, hence Count + 1; with 3 folders its maximum is 4.
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;

                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, this.m_dicSelectedFolderExtra.Count + 1, "Dateien vorbereiten", true);

                        int iCountCapUDDoc = 0;

                        foreach (UltraTreeNode utn in this.m_dicSelectedFolderExtra.Values)
                        {
                            CFolder cFolder = this._StackManager.GetFolderFromID(utn.Key);
                            // The document counts of all selected folders are summed to size the
                            // second bar.
                            iCountCapUDDoc = iCountCapUDDoc + cFolder.ItemCollection.Count;

                        }

                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, iCountCapUDDoc, "PDF Portfolio");

                        // A fresh subfolder named by a GUID in "N" format (32 hex digits, no
                        // hyphens) under the user's temp directory collects the rendered PDFs.
                        string tempPath = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));

                        if (!Directory.Exists(tempPath))
                        {
                            Directory.CreateDirectory(tempPath);
                        }

                        foreach (UltraTreeNode utn in this.m_dicSelectedFolderExtra.Values)
                        {
                            CFolder cFolder = this._StackManager.GetFolderFromID(utn.Key);

                            // Each folder's documents are passed by their Guid values and rendered
                            // into the shared temp folder.
                            string[] ids = cFolder.ItemCollection.Cast<CCapUDDocument>().Select(c => c.Guid).ToArray();
                            this.Context.SystemContext.Resources.ProgressInfo.Step(-1, cFolder.Name, true);
                            this.BuildUDHeftungPDFFromDocIds(tempPath, useOriginalColor, ids, false);
                        }

                        // The portfolio file is placed in the folder chosen in the dialog, under
                        // the name from GetPDFPortfolioName.
                        string strPfPath = Path.Combine(strPath, this.GetPDFPortfolioName(null));

                        // The external portfolio tool builds the portfolio from the temp folder's
                        // files; its return code is passed on to the result display.
                        UAManagement.CreatePDFPortfolioRetCodes ret = common_cs.CHelpers.StartPFCreateExe(strPfPath, tempPath, strPath, this.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);
                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strPfPath, true);

                        // The temp folder is deleted recursively once the portfolio exists, before
                        // the result is shown.
                        if (Directory.Exists(tempPath))
                        {
                            Directory.Delete(tempPath, true);
                        }
                        // The bars are closed before the result dialog; the finally block closes
                        // them again, which also covers an exception midway.
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();

                        SpawnPDFPortfolioResults(strPfPath, ret);

                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }

                    // The DocArchiv path ends here so the per-document branch is not reached.
                    return;

                }
                else
                {

                    // Outside DocArchiv each document becomes its own portfolio; the counters give
                    // the final ratio, e.g. 4 of 5 succeeded shows "4/5".
                    int iCountSavedDoc = 0;
                    int iCountDoc = 0;

                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.BarCount = 2;

                        // The first bar is given a fixed range of 0 to 1, while the second bar
                        // steps once per selected folder.
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 1, "Dateien vorbereiten", true);

                        this.Context.SystemContext.Resources.ProgressInfo.Start2(0, this.m_dicSelectedFolderExtra.Count, "PDF Portfolio");

                        foreach (UltraTreeNode utn in this.m_dicSelectedFolderExtra.Values)
                        {
                            CFolder cFolder = this._StackManager.GetFolderFromID(utn.Key);

                            this.Context.SystemContext.Resources.ProgressInfo.Step(-1, cFolder.Name, true);

                            foreach (CCapUDDocument docEinz in cFolder.ItemCollection)
                            {
                                iCountDoc++;

                                if(this.BuildUCPDFPortfolioFromDocID(strPath,useOriginalColor,docEinz,false))
                                {
                                    iCountSavedDoc++;
                                }
                            }
                        }

                        System.Windows.Forms.MessageBox.Show(string.Format("Es wurden {0}/{1} Heftungen ausgelagert.",iCountSavedDoc,iCountDoc), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                        this.Context.SystemContext.Resources.ProgressInfo.Stop2();
                    }
                }
            }
        }

        private void tsmi_SaveAsPDFPortfolioMultiSelect_Docs_Click(object sender, EventArgs e)
        {
            string strPath = "";
            bool useOriginalColor = false;

            List<CCapUDDocument> eRechnungenToDel = new List<CCapUDDocument>();

            // Same e-invoice guard as for folders, checked document by document; a single
            // e-invoice in the selection aborts the save.
            if (this.Context.Modul == common_cs.UniarchModul.DocArchiv)
            {
                foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
                {
                    CCapUDDocument doc = this._StackManager.GetDocumentFromID(utn.Key);
                    if (doc.RG_Art == DocContainerArt.XRECHNUNG)
                    {
                        eRechnungenToDel.Add(doc);
                    }
                }

                if (eRechnungenToDel.Count > 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("Es befinden sich in der Auswahl {0} E-Rechnungen.\n\r\n\rDer Vorgang wird abgebrochen!.",eRechnungenToDel.Count), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // Nothing is saved unless the dialog returns true with a target path.
            if (SpawnSaveAsPDFPortfolioDlg(ref strPath, ref useOriginalColor))
            {
                // The node keys serve as document IDs, taken in the dictionary's enumeration
                // order.
                string[] docIds = m_dicSelectedDocumentsExtra.Values.Select(c => c.Key).ToArray();

                if (this.Context.Modul == common_cs.UniarchModul.DocArchiv)
                {
                    try
                    {
                        string tempPath = Path.Combine(this.Context.UserContext.Data.DEF_TMP, Guid.NewGuid().ToString("N"));

                        if (!Directory.Exists(tempPath))
                        {
                            Directory.CreateDirectory(tempPath);
                        }

                        // Only one progress bar is used here, sized to the number of selected
                        // documents.
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, this.m_dicSelectedDocumentsExtra.Count, "Dateien vorbereiten", true);

                        // All selected documents are rendered into the temp folder in one call,
                        // unlike the folder handler, which calls once per folder.
                        this.BuildUDHeftungPDFFromDocIds(tempPath, useOriginalColor, docIds, true);

                        string strPfPath = Path.Combine(strPath, this.GetPDFPortfolioName(null));

                        UAManagement.CreatePDFPortfolioRetCodes ret = common_cs.CHelpers.StartPFCreateExe(strPfPath, tempPath, strPath, this.Context.SystemContext.Data.DirectoryContext.Exe.PFCtr, 5, UAManagement.AdjustColorType.None);
                        this.Context.SystemContext.Resources.ProgressInfo.Step(-1, strPfPath, true);

                        // The temp folder is removed recursively before the result is shown; the
                        // progress bar is stopped here and again in finally.
                        if (Directory.Exists(tempPath))
                        {
                            Directory.Delete(tempPath, true);
                        }
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();

                        SpawnPDFPortfolioResults(strPfPath, ret);

                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                    }

                }
                else
                {
                    int iCountSavedDoc = 0;
                    int iCountDoc = 0;

                    try
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Start(0, 1, "Dateien vorbereiten", true);

                        // Each dictionary key is resolved to its document, and one portfolio is
                        // built per document in the chosen folder.
                        foreach (KeyValuePair<string, UltraTreeNode> kvp in this.m_dicSelectedDocumentsExtra)
                        {
                            iCountDoc++;

                            CCapUDDocument docEinz = this._StackManager.GetDocumentFromID(kvp.Key);

                            if (this.BuildUCPDFPortfolioFromDocID(strPath, useOriginalColor, docEinz, true))
                            {
                                iCountSavedDoc++;
                            }
                        }

                        // The message reports saved versus attempted documents, e.g. "2/3" when
                        // one document failed.
                        System.Windows.Forms.MessageBox.Show(string.Format("Es wurden {0}/{1} Heftungen ausgelagert.", iCountSavedDoc, iCountDoc), "PDF-Portfolio", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);


                    }
                    finally
                    {
                        this.Context.SystemContext.Resources.ProgressInfo.Stop();
                    }
                }
            }
        }

    }
}
