/*
 * Menu and keyboard handlers of the thumbnail control for exporting, loading and navigating the
 * current stack. Each export path first calls CheckBeforDocProcessing and then builds an exporter.
 * It then either passes the whole _stapel or turns the selected tree nodes from
 * m_dicSelectedFolderExtra or m_dicSelectedDocumentsExtra into folder or document objects through
 * _StackManager, and finally reports the exporter's counts or errors in a message box. The jump
 * methods walk ThmbTree from the active stack, folder or document node and change the active page
 * by setting _StackManager.ActivePageUid, and ProcessCmdKey maps Ctrl shortcuts onto them. Another
 * handler stores a chosen Personenkonto for the stack in the database.
 */
using common_cs;
using common_cs.GUIControls;
using common_cs.xmlStoreable;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Ionic.Zip;
using Ionic.Zlib;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using UAManagement.Capture;
using System.Data.Odbc;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, UACommonUD.IDocumentIDsSelectable, IUAThmbCtrl
    {
        #region "Event Handler"

        /// <summary>
        /// Handlers for the SAP CSV menu items only choose a container type and forward to
        /// ExportAsCsvSap. The single and multiple document items pass the same Document type, so
        /// the size of the selection, not the menu item, decides how many documents go out.
        /// </summary>
        private void tsmiExportAsSapCSV_Doc_Mult_Click_1(object sender, EventArgs e)
        {
            ExportAsCsvSap(Common.UAContainerType.Document);
        }

        /// <summary>
        /// The single and multiple folder items both pass Folder, the same pairing as for
        /// documents.
        /// </summary>
        private void tsmiExportAsSapCSV_Folder_Click_1(object sender, EventArgs e)
        {
            ExportAsCsvSap(Common.UAContainerType.Folder);
        }

        private void tsmiExportAsSapCSV_Doc_Click_1(object sender, EventArgs e)
        {
            ExportAsCsvSap(Common.UAContainerType.Document);
        }

        private void tsmiExporAsSapCSV_Stack_Click(object sender, EventArgs e)
        {
            ExportAsCsvSap(Common.UAContainerType.Stack);
        }

        private void tsmiExportAsSapCSV_Folder_Mult_Click_1(object sender, EventArgs e)
        {
            ExportAsCsvSap(Common.UAContainerType.Folder);
        }

        /// <summary>
        /// Lets the user pick a directory and loads its files into the current stack. LoadFromDir
        /// reports the files it could not add through the list passed in, and these are shown
        /// together in one error box afterwards.
        /// </summary>
        private void tsmi_LoadFromDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDlg = new FolderBrowserDialog();
            List<string> lstFailedFiles = new List<string>();
            if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                _stapel.LoadFromDir(folderBrowserDlg.SelectedPath, true, lstFailedFiles);
            }
            // If the dialog is cancelled the list stays empty, so the check sits outside the
            // dialog branch without ever showing a box in that case.
            if (lstFailedFiles.Count > 0)
            {
                // Entries are joined with a newline, tab and arrow, so with two failures the text
                // reads: tab, first file, newline, tab, arrow, second file.
                MessageBox.Show(String.Format("Folgende Dateien konnten nicht hinzugefügt werden.\n\n\n\t{0}", String.Join("\n\t-> ", lstFailedFiles.ToArray())), "Fehler beim Einladen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #region  Export Kathago

        /// <summary>
        /// Exports the selection of the given container type with the Kathago exporter and reports
        /// the outcome. When CheckBeforDocProcessing fails, nothing is exported and no message
        /// appears here. Page and NONE reach the switch but make no exporter call before its
        /// results are read below.
        /// </summary>
        private void ExportAsKathagoCsv(Common.UAContainerType NodeType)
        {
            if (!CheckBeforDocProcessing(NodeType))
            {
                return;
            }

            CExportKathago expKathago = new CExportKathago(Context.MandantContext);

            // The wait cursor covers only the export calls; it is restored before the result
            // message is shown.
            this.Cursor = Cursors.WaitCursor;

            Dictionary<string, UltraTreeNode> selectedFolder = new Dictionary<string, UltraTreeNode>();
            // One counter fills whichever array the chosen case builds; only one case runs per
            // call, so it starts at zero for that array.
            int counter = 0;

            switch (NodeType)
            {
                case Common.UAContainerType.Stack:
                    expKathago.ExpStapel(_stapel);
                    break;
                case Common.UAContainerType.Folder:
                    // The array is sized from the selection dictionary and filled in the order its
                    // Values enumerate, with each tree node key resolved to a folder by
                    // _StackManager.
                    UACommonUD.CFolder[] folders = new UACommonUD.CFolder[m_dicSelectedFolderExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedFolderExtra.Values)
                    {
                        folders[counter] = _StackManager.GetFolderFromID(oNode.Key);
                        counter++;
                    }
                    expKathago.ExpFolders(folders);
                    break;
                case Common.UAContainerType.Document:
                    // Same pattern for documents: each selected node's key is turned into a
                    // document object before the whole batch is handed to the exporter in one
                    // call.
                    UACommonUD.CCapUDDocument[] docs = new UACommonUD.CCapUDDocument[m_dicSelectedDocumentsExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedDocumentsExtra.Values)
                    {
                        docs[counter] = _StackManager.GetDocumentFromID(oNode.Key);
                        counter++;
                    }
                    expKathago.ExpDocuments(docs);
                    break;
                case Common.UAContainerType.Page:
                    break;
                case Common.UAContainerType.NONE:
                    break;
            }

            this.Cursor = Cursors.Default;

            // Spaces are stripped before the test, so an error text made only of blanks, for
            // example three spaces, counts as no error and the counter message is shown instead.
            if (expKathago.ErrorMessage.Replace(" ", "") != "")
            {
                // The box title is the export kind's name with underscores removed; the two
                // informational boxes below replace them with hyphens instead.
                Context.SystemContext.Resources.MessageBox.Show(expKathago.ErrorMessage, expKathago.ExportArt.ToString().Replace("_", ""), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // With no error, the counts decide the text: zero exported gives the none-exported
                // notice, otherwise a run exporting 3 of 5 reports ExportedDocCounter 3 and
                // ToExportedDocCounter 5.
                if (expKathago.ExportedDocCounter == 0)
                {
                    Context.SystemContext.Resources.MessageBox.Show(String.Format("Es wurden keine Heftungen exportiert!"), expKathago.ExportArt.ToString().Replace("_", "-"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    Context.SystemContext.Resources.MessageBox.Show(String.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!", expKathago.ExportedDocCounter, expKathago.ToExportedDocCounter), expKathago.ExportArt.ToString().Replace("_", "-"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        /// <summary>
        /// Kathago menu items map to container types the same way as the SAP ones; single and
        /// multiple variants share a type.
        /// </summary>
        private void tsmiExportAsKathagoCSV_Stack_Click(object sender, EventArgs e)
        {
            ExportAsKathagoCsv(Common.UAContainerType.Stack);
        }

        private void tsmiExportAsKathagoCSV_Doc_Click(object sender, EventArgs e)
        {
            ExportAsKathagoCsv(Common.UAContainerType.Document);
        }

        private void tsmiExportAsKathagoCSV_Folder_Click(object sender, EventArgs e)
        {
            ExportAsKathagoCsv(Common.UAContainerType.Folder);
        }

        private void tsmiExportAsKathagoCSV_Doc_Mult_Click(object sender, EventArgs e)
        {
            ExportAsKathagoCsv(Common.UAContainerType.Document);
        }

        private void tsmiExportAsKathagoCSV_Folder_Mult_Click(object sender, EventArgs e)
        {
            ExportAsKathagoCsv(Common.UAContainerType.Folder);
        }

        #endregion
        #region Export Wareneingang

        /// <summary>
        /// Runs the Wareneingang CSV export for the chosen container type. Here each exporter call
        /// returns a success flag, and the exporter's report text is shown in both outcomes.
        /// </summary>
        private void ExportAsWareneingangCSV(Common.UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
            {
                return;
            }

            CExportCSV_Wareneingang csvWareneingang = new CExportCSV_Wareneingang(Context.MandantContext);

            this.Cursor = Cursors.WaitCursor;

            Dictionary<string, UltraTreeNode> selectedFolder = new Dictionary<string, UltraTreeNode>();
            int counter = 0;
			// This stays true only for page and unknown selections, which export nothing.
			bool bExportOK = true;
            switch (nodeType)
            {
                case Common.UAContainerType.Stack:
                    bExportOK = csvWareneingang.ExpStapel(_stapel);
                    break;
                case Common.UAContainerType.Folder:
                    UACommonUD.CFolder[] folders = new UACommonUD.CFolder[m_dicSelectedFolderExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedFolderExtra.Values)
                    {
                        folders[counter] = _StackManager.GetFolderFromID(oNode.Key);
                        counter++;
                    }

                    bExportOK = csvWareneingang.ExpFolders(folders);

                    break;
                case Common.UAContainerType.Document:
                    UACommonUD.CCapUDDocument[] docs = new UACommonUD.CCapUDDocument[m_dicSelectedDocumentsExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedDocumentsExtra.Values)
                    {
                        docs[counter] = _StackManager.GetDocumentFromID(oNode.Key);
                        counter++;
                    }

                    bExportOK = csvWareneingang.ExpDocuments(docs);
                    break;
                case Common.UAContainerType.Page:
                    break;
                case Common.UAContainerType.NONE:
                    break;
            }

            this.Cursor = Cursors.Default;
			
			// On success the report alone is shown with an information icon; the title combines
			// the running application's product name with the export name.
			if (bExportOK)
			{
				string msg = csvWareneingang.GetReport();
				string title = string.Format("{0} Export Wareneingang", System.Windows.Forms.Application.ProductName);
				System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}	
			else
			{
				// On failure the error text is appended on a new line below the report and the
				// icon becomes a warning, so the report is still visible next to the error.
				string msg = csvWareneingang.GetReport() + System.Environment.NewLine + csvWareneingang.ErrorMessage;
				string title = string.Format("{0} Export Wareneingang", System.Windows.Forms.Application.ProductName);
				System.Windows.Forms.MessageBox.Show(msg, title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
        }

        /// <summary>
        /// Menu entries for the Wareneingang export; the single and multiple variants pass the same
        /// container type.
        /// </summary>
        private void tsmiWareneingangCSV_Stack_Click(object sender, EventArgs e)
        {
            ExportAsWareneingangCSV(Common.UAContainerType.Stack);
        }

        private void tsmiWareneingangCSV_Doc_Click(object sender, EventArgs e)
        {
            ExportAsWareneingangCSV(Common.UAContainerType.Document);
        }

        private void tsmiWareneingangCSV_Folder_Click(object sender, EventArgs e)
        {
            ExportAsWareneingangCSV(Common.UAContainerType.Folder);
        }

        private void tsmiWareneingangCSV_Doc_Mult_Click(object sender, EventArgs e)
        {
            ExportAsWareneingangCSV(Common.UAContainerType.Document);
        }

        private void tsmiWareneingangCSV_Folder_Mult_Click(object sender, EventArgs e)
        {
            ExportAsWareneingangCSV(Common.UAContainerType.Folder);
        }
        #endregion

        /// <summary>
        /// Lets the user choose a Personenkonto for the current stack and writes it to the database
        /// before changing the in-memory stack. The dialog is seeded with the stack's current
        /// PK_NR, the capture context and the stack manager's ExternFibu.
        /// </summary>
        private void tsmiSetPersonenkonto_Click(object sender, EventArgs e)
        {
                UACommonDlg.DlgStackSelectPersonenkonto pkDlg = new UACommonDlg.DlgStackSelectPersonenkonto(_stapel.PK_NR, GetCapContext(), _StackManager.ExternFibu);
                if (pkDlg.ShowDialog() == DialogResult.OK)
                {
                    // store to DB
                    using (OdbcConnection connUD = new OdbcConnection(this.Context.SystemContext.Data.DBContext.ConnStrUD))
                    {
                        // The stored stack record is read by the stack's Guid. If no record is
                        // found, the method ends without a message and nothing changes, neither in
                        // the database nor in memory.
                        StapelInfo stapelInfo = UAManagement.Capture.Stapel.GetById(_stapel.Guid, connUD);
                        if (stapelInfo != null)
                        {
                            stapelInfo.PK_NR = pkDlg.PK_NR;
                            // Modify returns the record as written; failure is signalled through
                            // its Error field and shown to the user with the error text.
                            stapelInfo = UAManagement.Capture.Stapel.Modify(stapelInfo, connUD);

                            if (stapelInfo.Error != null)
                            {
                                Context.SystemContext.Resources.MessageBox.ShowError(string.Format("Es ist ein Fehler beim Aktualisieren des Personenkontos aufgetreten.\n\nDetails: {0}", stapelInfo.Error.ErrorMsg), "Stapel aktualisieren");
                            }
                            else
                            {
                                // _stapel is updated only after the database write reports no
                                // error, so after a failed write the in-memory value still matches
                                // the stored one.
                                _stapel.PK_NR = pkDlg.PK_NR;
                            }
                        }
                    }
                }
        }

        /// <summary>
        /// Makes the last page of the active stack, folder or document the active page by setting
        /// _StackManager.ActivePageUid. Nodes are found by key in ThmbTree. Nothing changes if no
        /// active id is set, if the node is not in the tree, or if no visible child holds nodes.
        /// Page and NONE have no case and do nothing.
        /// </summary>
        public void Jump2LastPageIn(Common.UAContainerType nodeType)
        {
            switch (nodeType)
            {
                case Common.UAContainerType.Stack:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveStackUid))
                    {
                        UltraTreeNode activeStackNode = ThmbTree.GetNodeByKey(_StackManager.ActiveStackUid);
                        if (activeStackNode != null && activeStackNode.Nodes.Count > 0)
                        {
                            // Sections are scanned from last to first and, inside each, their
                            // children from last to first; the first visible child with nodes
                            // wins. Only the child's Visible flag is checked, not the section's.
                            // Example: with sections A and B, where B holds F1 (visible, three
                            // pages) and F2 (hidden), B is checked first, F2 is skipped, and F1's
                            // third page becomes active.
                            for (int i = activeStackNode.Nodes.Count - 1; i >= 0; i--)
                            {
                                UltraTreeNode stackSection = activeStackNode.Nodes[i];
                                if (stackSection.Nodes.Count > 0)
                                {
                                    for (int j = stackSection.Nodes.Count - 1; j >= 0; j--)
                                    {
                                        if (stackSection.Nodes[j].Visible && stackSection.Nodes[j].Nodes.Count > 0)
                                        {
                                            UltraTreeNode stackFolder = stackSection.Nodes[j];
                                            String lastPageInStackKey = stackFolder.Nodes[stackFolder.Nodes.Count - 1].Key;
                                            // The key is assigned only when it differs, so jumping
                                            // to the page that is already active does not set the
                                            // property again.
                                            if (_StackManager.ActivePageUid != lastPageInStackKey)
                                            {
                                                _StackManager.ActivePageUid = lastPageInStackKey;
                                            }
                                            // Returning here stops the search at the first match;
                                            // the break below is reached only when nothing was
                                            // found.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case Common.UAContainerType.Folder:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveFolderUid))
                    {
                        UltraTreeNode activeFolder = ThmbTree.GetNodeByKey(_StackManager.ActiveFolderUid);
                        if (activeFolder != null && activeFolder.Nodes.Count > 0)
                        {
                            // Children of the active folder node are scanned backwards. Hidden
                            // children and those without nodes are skipped, and the last child of
                            // the first match supplies the key.
                            for (int i = activeFolder.Nodes.Count - 1; i >= 0; i--)
                            {
                                UltraTreeNode folder = activeFolder.Nodes[i];
                                if (folder.Visible && folder.Nodes.Count > 0)
                                {
                                    String lastPageInFolderKey = folder.Nodes[folder.Nodes.Count - 1].Key;
                                    if (_StackManager.ActivePageUid != lastPageInFolderKey)
                                    {
                                        _StackManager.ActivePageUid = lastPageInFolderKey;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    break;
                case Common.UAContainerType.Document:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveDocumentUid))
                    {
                        UltraTreeNode activeDocument = ThmbTree.GetNodeByKey(_StackManager.ActiveDocumentUid);
                        // For a document, the node itself must be visible and non-empty; its last
                        // child node's key is the target.
                        if (activeDocument != null && activeDocument.Nodes.Count > 0 && activeDocument.Visible)
                        {
                            String lastPageInDocumentKey = activeDocument.Nodes[activeDocument.Nodes.Count - 1].Key;
                            if (_StackManager.ActivePageUid != lastPageInDocumentKey)
                            {
                                _StackManager.ActivePageUid = lastPageInDocumentKey;
                            }
                        }
                    }
                    break;
            }


        }

        /// <summary>
        /// Works like Jump2LastPageIn but scans forward and takes the first child of the first
        /// visible, non-empty node, so the same no-op cases apply.
        /// </summary>
        public void Jump2FirstPageIn(Common.UAContainerType nodeType)
        {
            switch (nodeType)
            {
                case Common.UAContainerType.Stack:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveStackUid))
                    {
                        UltraTreeNode activeStackNode = ThmbTree.GetNodeByKey(_StackManager.ActiveStackUid);
                        if (activeStackNode != null && activeStackNode.Nodes.Count > 0)
                        {
                            // Sections and their children are scanned from index zero. With
                            // sections A and B, where A holds only a hidden node, B's first
                            // visible node with children supplies the target.
                            for (int i = 0; i < activeStackNode.Nodes.Count; i++)
                            {
                                UltraTreeNode stackSection = activeStackNode.Nodes[i];
                                if (stackSection.Nodes.Count > 0)
                                {
                                    for (int j = 0; j < stackSection.Nodes.Count; j++)
                                    {
                                        if (stackSection.Nodes[j].Visible && stackSection.Nodes[j].Nodes.Count > 0)
                                        {
                                            String firstPageInStackKey = stackSection.Nodes[j].Nodes[0].Key;
                                            // Assigning only on change means that pressing the
                                            // shortcut again does not set the same active page a
                                            // second time.
                                            if (_StackManager.ActivePageUid != firstPageInStackKey)
                                            {
                                                _StackManager.ActivePageUid = firstPageInStackKey;
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case Common.UAContainerType.Folder:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveFolderUid))
                    {
                        UltraTreeNode activeFolder = ThmbTree.GetNodeByKey(_StackManager.ActiveFolderUid);
                        if (activeFolder != null && activeFolder.Nodes.Count > 0)
                        {
                            // The first visible child of the active folder that has nodes supplies
                            // its first child's key.
                            for (int i = 0; i < activeFolder.Nodes.Count; i++)
                            {
                                UltraTreeNode folder = activeFolder.Nodes[i];
                                if (folder.Visible && folder.Nodes.Count > 0)
                                {
                                    String firstPageInFolderKey = folder.Nodes[0].Key;
                                    if (_StackManager.ActivePageUid != firstPageInFolderKey)
                                    {
                                        _StackManager.ActivePageUid = firstPageInFolderKey;
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    break;
                case Common.UAContainerType.Document:
                    if (!String.IsNullOrEmpty(_StackManager.ActiveDocumentUid))
                    {
                        UltraTreeNode activeDocument = ThmbTree.GetNodeByKey(_StackManager.ActiveDocumentUid);
                        // The document node must itself be visible and non-empty; the key of its
                        // first child becomes the active page.
                        if (activeDocument != null && activeDocument.Nodes.Count > 0 && activeDocument.Visible)
                        {
                            String firstPageInFolderKey = activeDocument.Nodes[0].Key;
                            if (_StackManager.ActivePageUid != firstPageInFolderKey)
                            {
                                _StackManager.ActivePageUid = firstPageInFolderKey;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Menu items for the last-page jumps; the first-page items below use the same container
        /// types.
        /// </summary>
        private void tsmiLastPageStack_Click(object sender, EventArgs e)
        {
            Jump2LastPageIn(Common.UAContainerType.Stack);
        }

        private void tsmiLastPageFolder_Click(object sender, EventArgs e)
        {
            Jump2LastPageIn(Common.UAContainerType.Folder);
        }

        private void tsmiLastPageDoc_Click(object sender, EventArgs e)
        {
            Jump2LastPageIn(Common.UAContainerType.Document);
        }

        private void tcmiFirstPageSack_Click(object sender, EventArgs e)
        {
            Jump2FirstPageIn(Common.UAContainerType.Stack);
        }

        private void tsmiFirstPegeFolder_Click(object sender, EventArgs e)
        {
            Jump2FirstPageIn(Common.UAContainerType.Folder);
        }

        private void tsmiFirstPageDokument_Click(object sender, EventArgs e)
        {
            Jump2FirstPageIn(Common.UAContainerType.Document);
        }

        #endregion

        #region "Methoden"

        #region "Methoden zum Filtern"

        /// <summary>
        /// Handles the navigation shortcuts before normal key processing. Ctrl with S, M or H jumps
        /// to the first page of the stack, folder or document, and adding Shift jumps to the last.
        /// Returning true marks the key as handled, so it goes no further. Any other combination
        /// goes to the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // keyData is compared exactly, so an extra modifier such as Alt makes no branch match
            // and the key passes to the base class.
            if (keyData == (Keys.S | Keys.Control)) // strg + s (small s)
            {
                Jump2FirstPageIn(Common.UAContainerType.Stack);
                return true;
            }
            else if (keyData == (Keys.S | Keys.Shift | Keys.Control)) // strg + Shift + s
            {
                Jump2LastPageIn(Common.UAContainerType.Stack);
                return true;
            }
            else if (keyData == (Keys.M | Keys.Control)) // strg + M (small M)
            {
                Jump2FirstPageIn(Common.UAContainerType.Folder);
                return true;
            }
            else if (keyData == (Keys.M | Keys.Shift | Keys.Control)) // strg + Shift + m
            {
                Jump2LastPageIn(Common.UAContainerType.Folder);
                return true;
            }
            else if (keyData == (Keys.H | Keys.Control)) // strg + h
            {
                Jump2FirstPageIn(Common.UAContainerType.Document);
                return true;
            }
            else if (keyData == (Keys.H | Keys.Shift | Keys.Control)) // strg + Shift + h
            {
                Jump2LastPageIn(Common.UAContainerType.Document);
                return true;
            }

            else return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region "Export As DATEV Rechnungswesen Pro"

        /// <summary>
        /// Exports the selection through the DATEV Rechnungswesen pro exporter. The exporter is
        /// built from the system, user and mandant contexts and targets the user's DTV_TARGETDIR.
        /// Unlike the other exports in this file, the wait cursor is restored only after the result
        /// message has been shown.
        /// </summary>
        private void ExportAsDatevRrWePro(Common.UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType)) { return; }

            UACommonUD.FileConnectors.Datev.CExportDatevProBW expDatevBw = new UACommonUD.FileConnectors.Datev.CExportDatevProBW(Context.SystemContext, Context.UserContext, Context.MandantContext, Context.UserContext.Data.DTV_TARGETDIR);

            // Starts true, so Page and NONE, which make no export call, are judged only by the
            // exporter's last error text.
            bool bSuccessed = true;
            int counter = 0;

            this.Cursor = Cursors.WaitCursor;

            Dictionary<string, UltraTreeNode> selectedFolder = new Dictionary<string, UltraTreeNode>();

            switch (nodeType)
            {
                case Common.UAContainerType.Stack:
                    bSuccessed = expDatevBw.ExpStapel(_stapel);
                    break;
                case Common.UAContainerType.Folder:
                    UACommonUD.CFolder[] folders = new UACommonUD.CFolder[m_dicSelectedFolderExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedFolderExtra.Values)
                    {
                        folders[counter] = _StackManager.GetFolderFromID(oNode.Key);
                        counter++;
                    }
                    bSuccessed = expDatevBw.ExpFolders(folders);
                    break;
                case Common.UAContainerType.Document:
                    UACommonUD.CCapUDDocument[] docs = new UACommonUD.CCapUDDocument[m_dicSelectedDocumentsExtra.Count];

                    foreach (UltraTreeNode oNode in m_dicSelectedDocumentsExtra.Values)
                    {
                        docs[counter] = _StackManager.GetDocumentFromID(oNode.Key);
                        counter++;
                    }
                    bSuccessed = expDatevBw.ExpDocuments(docs);
                    break;
                case Common.UAContainerType.Page:
                    break;
                case Common.UAContainerType.NONE:
                    break;
            }

            // Success needs both a true result and an empty last error text; a true result with an
            // error message still takes the detail branch.
            if (bSuccessed == true && String.IsNullOrEmpty(expDatevBw.GetLastErrorMsg()))
            {
                MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The detail box carries the last error message as its details. The headline is
                // either the none-exported notice or a count such as 2 of 4 taken from the two
                // counters.
                if (expDatevBw.ExportedDocCounter == 0)
                {
                    DetailMessageBox.ShowSizable(string.Format("Es wurden keine Heftungen exportiert!"), "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information, true, expDatevBw.GetLastErrorMsg(), false, 210, false, true);
                }
                else
                {
                    DetailMessageBox.ShowSizable(String.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!", expDatevBw.ExportedDocCounter, expDatevBw.ToExportedDocCounter), "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information, true, expDatevBw.GetLastErrorMsg(), false, 210, false, true);
                }
                // The error log is deleted only in this branch, after the box showing its text.
                expDatevBw.DelErrProt();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Menu entries for the DATEV export; the folder and document items come in single and
        /// multiple variants that pass the same type.
        /// </summary>
        private void tsmiDatevRechnungswesenPro_Folder_Mult_Click(object sender, EventArgs e)
        {
            ExportAsDatevRrWePro(Common.UAContainerType.Folder);
        }

        private void tsmiDatevRechnungswesenPro_Folder_Click(object sender, EventArgs e)
        {
            ExportAsDatevRrWePro(Common.UAContainerType.Folder);
        }

        private void tsmiDatevRechnungswesenPro_Doc_Mult_Click(object sender, EventArgs e)
        {
            ExportAsDatevRrWePro(Common.UAContainerType.Document);
        }

        private void tsmiDatevRechnungswesenPro_Doc_Click(object sender, EventArgs e)
        {
            ExportAsDatevRrWePro(Common.UAContainerType.Document);
        }

        private void tsmiDatevRechnungswesenPro_Stack_Click(object sender, EventArgs e)
        {
            ExportAsDatevRrWePro(Common.UAContainerType.Stack);
        }

        #endregion
        #endregion
    }
}
