/*
 * Handles the thumbnail tree's commands: renaming, scanning, text recognition (OCR), reloading,
 * keyboard shortcuts, tooltips and archiving. Each tree node is cast to Common.IEventNode, and its
 * Key is used to look up the matching CFolder, CDocument or CPage through _StackManager, or the
 * stack itself through _stapel. The work is then handed to those business objects. OCR either runs
 * page by page on one shared ODBC connection, or collects the pages and runs them in parallel on a
 * background task while the UI thread keeps updating the progress dialog. Archiving and tooltips
 * read the selection dictionaries and m_lastToolTipNodeKey, which are kept elsewhere in the class.
 */
using FileHelper;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using System.Data.Odbc;
using System.Text;

using Dralalio.UACommonUD;
using UACommonDlg;
using DevToolsVB;
using common_cs;


namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : common_cs.UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Renames exactly one selected node that is not the stack. The F2 key in ThmbTree_KeyDown
        /// also calls it, passing null for both arguments, which this handler never reads.
        /// </summary>
        private void tsmi_Edit_Click(object sender, EventArgs e)
        {
            // There is no return after this warning, but the next check requires exactly one node,
            // so a multi-selection never reaches the dialog.
            if (ThmbTree.SelectedNodes.Count > 1)
            {
                MessageBox.Show(this, $"Bitte wählen Sie nur ein Element.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            if (ThmbTree.SelectedNodes.Count == 1)
            {
                var node = ThmbTree.SelectedNodes[0];
                var element = node as Common.IEventNode;
                // Stack nodes skip the dialog entirely, so EditBusinessElement's Stack case is
                // never reached from here.
                if (element.EventNodeType != Common.UAContainerType.Stack)
                {
                    DlgRename f = new DlgRename();
                    // Stays empty for folders and documents; only pages fill it, so that the file
                    // extension survives the rename.
                    string fileEx = "";
                    switch (element.EventNodeType)
                    {
                        case Common.UAContainerType.Folder:
                            f.WindowTitle = "Mappe umbenennen";
                            f.LabelText = "Mappenname";
                            f.OldName = element.NodeName;
                            break;
                        case Common.UAContainerType.Document:
                            f.WindowTitle = "Heftung umbenennen";
                            f.LabelText = "Heftungname";
                            f.OldName = element.NodeName;
                            break;
                        // A page whose node text contains "BadPage" and whose document file is
                        // named exactly "BadPage" cannot be renamed. Other pages go on to the
                        // dialog.
                        case Common.UAContainerType.Page:
                            //Sonderregl für BadPage
                            if(((Common.PageNode)node).Text.Contains("BadPage"))
                            {
                                CPage pgBadPage = _StackManager.GetPageFromID(((Common.PageNode)node).Key);
                                if (pgBadPage != null)
                                {
                                    if (pgBadPage.DocFile != null)
                                    {
                                        if (pgBadPage.DocFile.Data.DATEINAME == "BadPage") return;
                                    }
                                }
                            }

                            f.WindowTitle = "Dokument umbenennen";
                            f.LabelText = "Dokumentname";
                            // The dialog shows the name without its extension. For example,
                            // "Rechnung.pdf" gives OldName "Rechnung" and fileEx ".pdf".
                            f.OldName = Path.GetFileNameWithoutExtension(((Common.PageNode)element).PagesDocFileName);
                            fileEx = Path.GetExtension(((Common.PageNode)element).PagesDocFileName);
                            break;
                    }

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // Every new name is first cut to at most 63 characters.
                        string newName = UAManagement.Helpers.CHelpFunctions.TruncateString(f.NewName, 63);

                        if (element.EventNodeType == Common.UAContainerType.Page)
                        {
                            string name = node.Text;
                            // Page names are cut further to 59 characters before the extension is
                            // appended. With a four-character extension such as ".pdf", the result
                            // is at most 63 characters.
                            newName = UAManagement.Helpers.CHelpFunctions.TruncateString(newName, 59);
                            name.Replace(((Common.PageNode)node).PagesDocFileName, $"{newName}{fileEx}");
                            ((Common.PageNode)element).PagesDocFileName = $"{newName}{fileEx}";
                            // From here on, the full file name with its extension is what gets
                            // passed to the business rename.
                            newName = $"{newName}{fileEx}";
                        }

                        // The name passed here is final: truncated, and with its extension for
                        // pages.
                        EditBusinessElement(node, newName);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches the rename to the business object found by the node's Key. Only the Page case
        /// writes the new name back into the node text, and only when CPage.Rename returns true.
        /// </summary>
        private void EditBusinessElement(UltraTreeNode item, string strNewName)
        {
            string oldName = ((Common.IEventNode)item).NodeName;

            switch (((Common.IEventNode)item).EventNodeType)
            {
                case Common.UAContainerType.Stack:
                    // The stack is renamed through _stapel directly, with no ID lookup.
                    _stapel.Rename(strNewName);
                    break;
                case Common.UAContainerType.Folder:
                    CFolder f = _StackManager.GetFolderFromID(item.Key);
                    f.Rename(strNewName);
                    break;
                case Common.UAContainerType.Document:
                    CDocument d = _StackManager.GetDocumentFromID(item.Key);
                    d.Rename(strNewName);
                    break;
                case Common.UAContainerType.Page:
                    CPage p = _StackManager.GetPageFromID(item.Key);
                    if (p.Rename(strNewName))
                    {
                        // The node text is left unchanged when the page rename fails.
                        item.Text = strNewName;
                    }
                    break;
            }
        }

        /// <summary>
        /// The toolbar button always scans into the whole stack, whatever is selected.
        /// </summary>
        private void tsb_Scannen_Click(object sender, EventArgs e)
        {
            Scannen(false);
        }

        /// <summary>
        /// Wenn bFromSelected kommt der Scan am selektierten Element
        /// </summary>
        /// <param name="bFromSelected"></param>
        private void Scannen(bool bFromSelected)
        {
            if (bFromSelected)
            {
                // When bFromSelected is true but zero or several nodes are selected, nothing is
                // scanned.
                if (ThmbTree.SelectedNodes.Count == 1)
                {
                    switch (((Common.IEventNode)ThmbTree.SelectedNodes[0]).EventNodeType)
                    {
                        // A selected page scans into the whole stack, exactly like a selected
                        // stack node.
                        case Common.UAContainerType.Stack:
                        case Common.UAContainerType.Page:
                            _stapel.Scan(this.Handle, Common.UAScan.AutoRemoveBlanks, Common.UAScan.LenBlankPages, $"{Context.UserContext.Data.DEF_TMP}\\ARCVIEW\\Scans_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper());
                            break;
                        case Common.UAContainerType.Folder:
                            // Folder and document scans go to the business object found by the
                            // selected node's Key.
                            _StackManager.GetFolderFromID(ThmbTree.SelectedNodes[0].Key).Scan(this.Handle, Common.UAScan.AutoRemoveBlanks, Common.UAScan.LenBlankPages, $"{Context.UserContext.Data.DEF_TMP}\\ARCVIEW\\Scans_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper());
                            break;
                        case Common.UAContainerType.Document:
                            _StackManager.GetDocumentFromID(ThmbTree.SelectedNodes[0].Key).Scan(this.Handle, Common.UAScan.AutoRemoveBlanks, Common.UAScan.LenBlankPages, $"{Context.UserContext.Data.DEF_TMP}\\ARCVIEW\\Scans_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper());
                            break;
                    }
                }
            }
            else
            {
                _stapel.Scan(this.Handle, Common.UAScan.AutoRemoveBlanks, Common.UAScan.LenBlankPages, $"{Context.UserContext.Data.DEF_TMP}\\ARCVIEW\\Scans_" + Guid.NewGuid().ToString().Replace("-", "").ToUpper());
            }
        }

        /// <summary>
        /// Checks only the children of the first root node, so the tree must have at least one root
        /// node when this is called.
        /// </summary>
        public bool StapelHasChildren()
        {
            if (ThmbTree.Nodes[0].Nodes.Count != 0) return true;

            return false;
        }


        private void tsmi_erkennen_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collects the pages for the given node type and runs OCR on each one. File names of pages
        /// that fail are gathered in ocrErrors and shown once in the finally block. Early returns
        /// on cancel still pass through that finally block.
        /// </summary>
        private void DoOcr(Common.UAContainerType nodeType)
        {
            List<string> ocrErrors = new List<string>();
            bool showOCRError = false;
            // -1 means the progress dialog was never started; the finally block only stops it when
            // the value is 0 or higher.
            int progressId = -1;
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Dictionary<string, UltraTreeNode> dicSelection = new Dictionary<string, UltraTreeNode>();

                switch (nodeType)
                {
                    // NONE and Stack both use all visible pages of the stack.
                    case Common.UAContainerType.NONE:
                    case Common.UAContainerType.Stack:
                        //Wenn einfach nur der Stapel oder nichts selektiert ist wird aus dem Stapel genutzt
                        dicSelection = GetDictVisibleULPagesFromStack();
                        break;
                    case Common.UAContainerType.Folder:
                        dicSelection = GetDictVisibleULPagesFromFolderSelection();
                        break;
                    case Common.UAContainerType.Document:
                        dicSelection = GetDictVisibleULPagesFromULDocsSelection();
                        break;
                    case Common.UAContainerType.Page:
                        // For pages, the existing selection dictionary is used as it is rather
                        // than rebuilt.
                        dicSelection = m_dicSelectedPagesExtraUnlocked;
                        break;
                }

                // Paired with EndUpdate in the finally block, so the stack leaves update mode even
                // on cancel or exception.
                _stapel.BeginUpdate();

                //Für Fortschrittsanzeige
                progressId = Context.SystemContext.Resources.ProgressInfo.Start(1, 0, dicSelection.Count, "Texterkennung", false);

                List<CPage> OcrPages = new List<CPage>();

                // This connection serves only the sequential path; each parallel OCR call opens
                // its own connection instead.
                using (OdbcConnection con = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    foreach (UltraTreeNode node in dicSelection.Values)
                    {
                        // Cancellation is checked before each node. The message is shown and the
                        // flag reset only when progressId is 0.
                        if (Context.SystemContext.Resources.ProgressInfo.CancelOperation)
                        {
                            if (progressId == 0)
                            {
                                Context.SystemContext.Resources.ProgressInfo.CancelOperation = false;
                                Context.SystemContext.Resources.MessageBox.Show("Die Texterkennung wurde abgebrochen.", "Texte erkennen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            return;
                        }

                        //Jetzt läuft die Verarbeitung über die Businesslogik (linker Baum)
                        CPage pg = _StackManager.GetPageFromID(node.Key);
                        // Nodes whose Key matches no page are skipped, but in sequential mode they
                        // still advance the progress, labelled with the node text.
                        if (pg != null)
                        {
                            // KVK stacks (2008 and 2014) are always recognised one page at a
                            // time and pass the stack's HLS_Value. Other stack types pass 0 and
                            // may go to the parallel path.
                            if (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.KVK08 | _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.KVK14)
                            {
                                //Gewähltes Objekt wird Frontend gemäß verarbeitet
                                try
                                {
                                    // A false result and an exception are handled the same way:
                                    // the page's file name is recorded and the error message is
                                    // enabled.
                                    if (!pg.CreateOCRText(Context.UserContext.Data.StrKuerzel, con, _stapel.HLS_Value, false))
                                    {
                                        ocrErrors.Add(pg.DocFile.Data.DATEINAME);
                                        showOCRError = true;
                                    }
                                }
                                catch (Exception)
                                {
                                    ocrErrors.Add(pg.DocFile.Data.DATEINAME);
                                    showOCRError = true;
                                }
                            }
                            else
                            {
                                // The parallel path is taken only when OCR_PARALLEL is greater
                                // than 1 and OCR is external. For example, 4 with external OCR
                                // queues the page here, while 1 or internal OCR recognises it
                                // right away.
                                if (Context.SystemContext.Data.OCR_PARALLEL > 1 && Context.SystemContext.Data.IsOcrExtern)
                                {
                                    OcrPages.Add(pg);
                                }
                                else
                                {
                                    try
                                    {
                                        if (!pg.CreateOCRText(Context.UserContext.Data.StrKuerzel, con, 0, false))
                                        {
                                            ocrErrors.Add(pg.DocFile.Data.DATEINAME);
                                            showOCRError = true;
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        ocrErrors.Add(pg.DocFile.Data.DATEINAME);
                                        showOCRError = true;
                                    }
                                }
                            }
                        }

                        //Bei Parallelisierung wird aus der Parallelschleife heraus auf die Fortschrittsanzeige zugegriffen, dies sollte hier aber unterbleiben.
                        if (Context.SystemContext.Data.OCR_PARALLEL < 2 || !Context.SystemContext.Data.IsOcrExtern)
                        {
                            Context.SystemContext.Resources.ProgressInfo.Step(progressId, -1, pg != null ? pg.DocFile.Data.DATEINAME : node.Text, true);
                        }
                    }

                    // The queued pages are processed only after every node has been visited, still
                    // inside the shared connection's using block.
                    if (Context.SystemContext.Data.OCR_PARALLEL > 1 && Context.SystemContext.Data.IsOcrExtern)
                    {
                        // Lets the worker signal the UI thread after each page and once more when
                        // all pages are done.
                        AutoResetEvent progressChanged = new AutoResetEvent(false);

                        int nParCount = 0;
                        bool allOcrCompleted = false;
                        string curPageName = "";
                        // Parallel.ForEach blocks, so it runs on a separate task to keep this
                        // thread free for the progress loop below.
                        Task runParallelTasks = Task.Factory.StartNew(delegate () {
                            Parallel.ForEach(OcrPages, new ParallelOptions { MaxDegreeOfParallelism = Context.SystemContext.Data.OCR_PARALLEL }, curPage => {
                                // After a cancel, the remaining iterations return without
                                // recognising anything and without signalling progress.
                                if (Context.SystemContext.Resources.ProgressInfo.CancelOperation)
                                {
                                    return;
                                }
                                nParCount++;
                                try
                                {
                                    //Gewähltes Objekt wird Frontend gemäß verarbeitet
                                    using (OdbcConnection pageCon = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                                    {
                                        pageCon.Open();
                                        // Parallel calls pass true as the last argument. A false
                                        // result is retried once on a new connection, and the
                                        // retry's result is not checked.
                                        if (!curPage.CreateOCRText(Context.UserContext.Data.StrKuerzel, pageCon, 0, true))
                                        {
                                            using (OdbcConnection inCon = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                                            {
                                                inCon.Open();
                                                curPage.CreateOCRText(Context.UserContext.Data.StrKuerzel, inCon, 0, true);

                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }

                                // All threads share curPageName, so the UI shows whichever page
                                // name was written last before it woke.
                                curPageName = curPage.DocFile.Data.DATEINAME;
                                // Several Set calls made before the next WaitOne release the
                                // waiting thread only once, so the progress can advance by fewer
                                // steps than pages finished.
                                progressChanged.Set();
                            });
                            // Set only after Parallel.ForEach returns; the final Set then wakes
                            // the loop below so it can exit.
                            allOcrCompleted = true;
                            progressChanged.Set();
                        });

                        //während ein blockierender Thread die OCRs parallel durchführt, wird hier der Progressdialog laufend aktualisiert.
                        while(!runParallelTasks.IsFaulted && !runParallelTasks.IsCanceled)
                        {
                            if(progressChanged.WaitOne(TimeSpan.FromSeconds(5)))
                            {
                                if (allOcrCompleted) break;

                                Context.SystemContext.Resources.ProgressInfo.Step(progressId, 1, curPageName, true);
                            }
                        }
                    }
                }

                // A second cancel check after the whole run, which also covers a cancel made
                // during the parallel phase.
                if (Context.SystemContext.Resources.ProgressInfo.CancelOperation)
                {
                    if (progressId == 0)
                    {
                        Context.SystemContext.Resources.ProgressInfo.CancelOperation = false;
                        Context.SystemContext.Resources.MessageBox.Show("Die Texterkennung wurde abgebrochen.", "Texte erkennen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }
            }
            finally
            {
                // Runs on every exit path: normal end, cancel return or exception.
                _stapel.EndUpdate();

                this.Cursor = Cursors.Default;
                if (progressId >= 0)
                {
                    Context.SystemContext.Resources.ProgressInfo.Stop(progressId);
                }

                //..und die Anzeige der Fehlerliste
                if (showOCRError)
                {
                    // The failed file names are listed one per line inside the warning text.
                    MessageBox.Show(String.Format("Es ist ein Fehler bei der Texterkennung aufgetreten.\n\n{0}\n\nZur Vermeidung von Funktionsstörungen empfehlen wir, das Programm neu zu starten.", string.Join("\n", ocrErrors)), "Texterkennung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void tsmi_RefreshTree_Click(object sender, EventArgs e)
        {
            // The F5 key uses the same reload path.
            RefereshThumb();
        }

        private void RefereshThumb()
        {
            // Reloads the stack first, then makes it the active stack in the manager again.
            _stapel.Reload();
            _StackManager.ActiveStackUid = _stapel.Guid;
        }

        /// <summary>
        /// Each key check is a separate if statement. F5, F2, Delete and Enter compare the full
        /// KeyData, so they do not fire when a modifier is held. Ctrl+A compares Modifiers exactly,
        /// so Ctrl+Shift+A does not select all.
        /// </summary>
        private void ThmbTree_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter activates the node through the stack's own manager, not through the
            // _StackManager field.
            CStackManager sm = _stapel.StackManager;

            if (e.KeyData == Keys.F5)
            {
                RefereshThumb();
            }
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                SelectAllVisible();
            }
            if (e.KeyData == Keys.F2)
            {
                tsmi_Edit_Click(null, null);
            }

            if (e.KeyData == Keys.Delete)
            {
                // NONE tells the delete routine to work from the current selection.
                DeleteElementsFromSelected(Common.UAContainerType.NONE);
            }

            if (e.KeyData == Keys.Enter)
            {
                if (ThmbTree.ActiveNode != null)
                {
                    var node = ThmbTree.ActiveNode;
                    // Enter on the stack node does nothing; folders, documents and pages become
                    // the active element by their Key.
                    switch (((Common.IEventNode)node).EventNodeType)
                    {
                        case Common.UAContainerType.Folder:
                            sm.ActiveFolderUid = node.Key;
                            break;
                        case Common.UAContainerType.Document:
                            sm.ActiveDocumentUid = node.Key;
                            break;
                        case Common.UAContainerType.Page:
                            sm.ActivePageUid = node.Key;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tooltip for the node under the mouse. It rebuilds only when the pointer moves
        /// onto a node whose Key differs from m_lastToolTipNodeKey, so moving within one node does
        /// not redo the work.
        /// </summary>
        private void ThmbTree_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            if (e.Element is NodeTextUIElement)
            {
                // The node is located from the top-left corner of the text element's rectangle.
                var point = new System.Drawing.Point(e.Element.Rect.X, e.Element.Rect.Y);
                UltraTreeNode curNode = ThmbTree.GetNodeFromPoint(point);
                if (curNode != null && !String.Equals(m_lastToolTipNodeKey, curNode.Key))
                {
                    var nodeType = ((Common.IEventNode)curNode).EventNodeType;
                    switch (nodeType)
                    {
                        case Common.UAContainerType.Stack:
                        case Common.UAContainerType.Folder:
                            // Stack and folder nodes disable the tooltip rather than hiding it.
                            m_tipInfo.Enabled = DefaultableBoolean.False;
                            break;
                        case Common.UAContainerType.Document:
                            Common.DocumentNode pgDoc = curNode as Common.DocumentNode;

                            // A document shows a tooltip, with the error icon, only when it
                            // carries TipInfoText.
                            if (!String.IsNullOrEmpty(pgDoc.TipInfoText))
                            {
                                m_tipInfo.ToolTipImage = ToolTipImage.Error;
                                m_tipInfo.ToolTipText = pgDoc.TipInfoText;
                                ultraToolTipManager1.ShowToolTip(ThmbTree, false);
                            }
                            break;
                        case Common.UAContainerType.Page:
                            // When page tooltips are switched off, the key is cleared and the
                            // method returns before the key is stored.
                            if(!Context.UserContext.Data.ShowToolTipByPages)
                            {
                                m_lastToolTipNodeKey = "";
                                ultraToolTipManager1.HideToolTip();
                                return;
                            }
                            Common.PageNode pg = curNode as Common.PageNode;
                            // Three lines: the node text, the modify date as dd.MM.yyyy HH:mm, and
                            // the size followed by "KB".
                            m_tipInfo.ToolTipText =
                                String.Format("{0}\n{1}\n{2} KB"
                                , pg.Text
                                , pg.ModifyDate.ToString("dd.MM.yyyy HH:mm")
                                , pg.SizeKB);
                            // The text is set in every mode, but only NOTHUMB goes on to add an
                            // image and show the tooltip.
                            switch (m_ThumbModus)
                            {
                                case Common.UAThumbModus.SMALLTHUMB: //Eigentlich nicht sichtbar...
                                case Common.UAThumbModus.BIGTHUMB:
                                    break;
                                case Common.UAThumbModus.NOTHUMB:
                                    m_tipInfo.Enabled = DefaultableBoolean.True;
                                    m_tipInfo.ToolTipImage = ToolTipImage.Info;
                                    m_tipInfo.Enabled = DefaultableBoolean.True;
                                    string dbuid = pg.DBUId;
                                    // The parent node's Key serves as the folder ID for the
                                    // thumbnail lookup.
                                    string folderUid = ((UltraTreeNode)pg).Parent.Key;

                                    string ext = Path.GetExtension(pg.PagesDocFileName);

                                    //Thats PreFixed and can be used because pg.PagesDocFileName actual is not used for suffix, but for say it is a image document or not.
                                    if (!String.IsNullOrEmpty(ext))
                                    {
                                        // Pictures get a scaled thumbnail of 15 × m_nFactor pixels
                                        // high by 25 × m_nFactor wide; for example, a factor of 4
                                        // gives 60 by 100. Other file types get the icon for their
                                        // extension type.
                                        if (CHelpers.IsPicture(ext))
                                        {
                                            CHelpers ch = new CHelpers();
                                            Image imgScale;
                                            Image imgThmb = null;
                                            imgThmb = GetThumbFromUId(dbuid, folderUid);
                                            int heigth = 15 * m_nFactor;
                                            int width = 25 * m_nFactor;
                                            ch.GetThumb(imgThmb, heigth, width, out imgScale);
                                            m_tipInfo.Appearance.Image = imgScale;
                                        }
                                        else
                                        {
                                            m_tipInfo.Appearance.Image = CHelpers.GetMimeThmb(ext);
                                        }
                                    }
                                    // With an empty extension, the tooltip is shown with whatever
                                    // image the previous node set.
                                    ultraToolTipManager1.ShowToolTip(ThmbTree, false);
                                    break;
                            }
                            break;
                    }

                    // Stored after handling, so entering the same node again does not rebuild its
                    // tooltip.
                    m_lastToolTipNodeKey = curNode.Key;
                }
            }
            else
            {
                ultraToolTipManager1.HideToolTip();
            }
        }

        private void tsmi_Archivieren_Click(object sender, EventArgs e)
        {
            // Folders are archived before documents, so that the single-document step can skip a
            // document whose parent folder is in the folder selection.
            Archivieren(Common.UAContainerType.Folder);
            Archivieren(Common.UAContainerType.Document);
        }

        /// <summary>
        /// Nothing happens when CheckBeforDocProcessing refuses. Otherwise the wait cursor and the
        /// manager's update mode are set, and both are restored in the finally block.
        /// </summary>
        private void Archivieren(Common.UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType)) return;
            this.Cursor = Cursors.WaitCursor;
            _StackManager.BeginUpdate();
            try
            {
            // Nothing is archived when no tree node is selected.
            if (ThmbTree.SelectedNodes.Count > 0)
            {
                switch (nodeType)
                {
                    case Common.UAContainerType.Stack:
                        _stapel.Archivieren();
                        break;
                    case Common.UAContainerType.Folder:
                        if (m_dicSelectedFolderExtra.Values.Count == 1)
                        {
                            // A single folder is archived directly and keeps its own message
                            // boxes.
                            _StackManager.GetFolderFromID(m_dicSelectedFolderExtra.Values.First().Key).Archivieren();
                        }
                        else
                        {
                            StringBuilder sb = new StringBuilder();
                            int nArchivedSuccessfull = 0;
                            int progressId = Context.SystemContext.Resources.ProgressInfo.Start(2, 0, m_dicSelectedFolderExtra.Values.Count, "Verarbeite Mappen", false);
                            OdbcConnection c = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                            int docCount = 0;
                            foreach (UltraTreeNode item in m_dicSelectedFolderExtra.Values)
                            {
                                CFolder curFolder = _StackManager.GetFolderFromID(item.Key);
                                try
                                {
                                    // For a multi-folder run, each folder's own message boxes are
                                    // suppressed and one summary is shown at the end instead.
                                    curFolder.SuppressMessageBox = true;
                                    // Success is counted as the rise in archived documents: for
                                    // example, 2 before and 5 after adds 3.
                                    int nArchivedBefor = curFolder.GetArchivedCount(c);
                                    // The summary's total is the sum of item counts across all
                                    // processed folders.
                                    docCount += curFolder.ItemCollection.Count;
                                    curFolder.Archivieren();
                                    nArchivedSuccessfull += curFolder.GetArchivedCount(c) - nArchivedBefor;
                                    for (int i = 0; i < curFolder.ItemCollection.Count; i++)
                                    {
                                        CCapUDDocument curDocument = (CCapUDDocument)curFolder.ItemCollection[i];
                                        sb.AppendLine(curDocument.GetMessage4LastArcResult());
                                    }
                                    // Cancel is checked only after a folder finishes, so the
                                    // current folder is always completed.
                                    if (Context.SystemContext.Resources.ProgressInfo.CancelOperation) break;
                                    Context.SystemContext.Resources.ProgressInfo.Step(progressId, -1, "", true);
                                }
                                finally
                                {
                                    // Restored even if archiving throws, so later single
                                    // operations show their messages again.
                                    curFolder.SuppressMessageBox = false;
                                }

                            }
                            Context.SystemContext.Resources.ProgressInfo.Stop(progressId);
                            // The summary reports the document total, the successful count and
                            // each document's last archiving message.
                            Context.SystemContext.Resources.MessageBox.ShowArcDocResult(docCount, nArchivedSuccessfull, null, sb.ToString());
                        }
                        break;
                    case Common.UAContainerType.Document:

                        if (m_dicSelectedDocumentsExtra.Values.Count == 1)
                        {
                            CCapUDDocument doc = _StackManager.GetDocumentFromID(m_dicSelectedDocumentsExtra.Values.First().Key);
                            // A single document is skipped when its parent folder is in the folder
                            // selection.
                            if (!m_dicSelectedFolderExtra.ContainsKey(doc.Parent.Guid))
                            {
                                doc.Archivieren();
                            }
                        }
                        else
                        {
                            StringBuilder sb = new StringBuilder();
                            int nArchivedSuccessfull = 0;
                            int progressId = Context.SystemContext.Resources.ProgressInfo.Start(2, 0, m_dicSelectedDocumentsExtra.Values.Count, "Verarbeite Dokumente", false);
                            foreach (UltraTreeNode item in m_dicSelectedDocumentsExtra.Values)
                            {
                                CCapUDDocument curDocument = _StackManager.GetDocumentFromID(item.Key);
                                try
                                {
                                    curDocument.SuppressMessageBox = true;
                                    // Documents that are already archived are skipped and add
                                    // nothing to the counts or the message text.
                                    if (!m_dicSelectedDocumentsExtra.ContainsKey(curDocument.Parent.Guid) && curDocument.ArchivStatus != ArchivingState.ARCHIVED)
                                    {
                                        if (curDocument.ArchivStatus != ArchivingState.ARCHIVED)
                                        {
                                            curDocument.Archivieren();
                                            // A document counts as a success only when its status
                                            // is ARCHIVED after the call.
                                            nArchivedSuccessfull += curDocument.ArchivStatus == ArchivingState.ARCHIVED ? 1 : 0;
                                            sb.Append(curDocument.GetMessage4LastArcResult());
                                        }
                                        else
                                        {
                                            sb.AppendLine("[" + curDocument.Guid + "] " + curDocument.Name + ": Heftung wurde schon archiviert.");
                                        }
                                    }
                                    if (Context.SystemContext.Resources.ProgressInfo.CancelOperation) break;
                                    Context.SystemContext.Resources.ProgressInfo.Step(progressId, -1, "", true);
                                }
                                finally
                                {
                                    curDocument.SuppressMessageBox = false;
                                }

                            }
                            Context.SystemContext.Resources.ProgressInfo.Stop(progressId);
                            // The total shown is the number of selected documents, including any
                            // that were skipped.
                            Context.SystemContext.Resources.MessageBox.ShowArcDocResult(m_dicSelectedDocumentsExtra.Values.Count, nArchivedSuccessfull, null, sb.ToString());
                        }
                        break;
                    // NONE and Page selections archive nothing.
                    case Common.UAContainerType.NONE:
                        break;
                    case Common.UAContainerType.Page:
                        break;
                }

            }
            }
            finally
            {
                // Ends the update started before the try block, whatever happened during
                // archiving.
                _StackManager.EndUpdate();
                this.Cursor = Cursors.Default;
            }
        }
    }
}
