/*
 * Handles the thumbnail tree's drag-and-drop, mouse selection and thumbnail view modes, plus the
 * commands that add folders or files to the loaded stack. A drop does one of two things: it hands
 * files from outside to DragdropOutside, or it moves the selected node keys through _StackManager
 * relative to the highlighted node. Either way the work runs inside a BeginUpdate/EndUpdate
 * bracket, and then the item that was selected first is made active again. AddPage builds a file
 * filter from the module and stack type, then loads the chosen files into the stack, folder or
 * document whose node opened the context menu. It reports failures and may delete the loaded
 * source files. The view-mode handlers keep one menu entry checked, store the mode in the user
 * data and rebuild the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UAManagement;
using UAManagement.Helpers;
using Dralalio.Common;
using Dralalio.MessageSystem;
using Dralalio.Thmb.Properties;
using Dralalio.UACommonUD;
using Dralalio.UAContainerDropHighlight;
using Dralalio.UAEventArgs;
using common_cs;
using common_cs.GUIControls;
using Infragistics.Win.UltraWinTree;
using System.Drawing.Text;
using Ionic.Zip;
using Timer = System.Windows.Forms.Timer;
using common_cs.Properties;
using UAManagement.Daten_Helper;
using static Dralalio.Common.UACommonHelpers;
using static System.Windows.Forms.LinkLabel;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, UACommonUD.IDocumentIDsSelectable, IUAThmbCtrl
    {
        /// <summary>
        /// Runs when something is dropped on the tree. It snapshots the first selected node, then
        /// does either an outside-file drop or an internal move. Afterwards it clears the drop
        /// highlight and restores the snapshot as the active document, page or folder in
        /// _StackManager.
        /// </summary>
        private void ThmbTree_DragDrop(object sender, DragEventArgs e)
        {
            this.m_bThmbAllowRefresh = true;

            // Paired with the EndUpdate after the switch; both drop branches run in between, so
            // the moves of several keys fall into one update.
            _StackManager.BeginUpdate();
            List<string> arrMoveSource = new List<string>();

            // The draw filter only remembers the highlighted node, so the tree node is fetched
            // again by its key and the sibling lookups below work on the current tree.
            UltraTreeNode DropHightLightNode = ThmbTree.GetNodeByKey(UltraTree_DropHightLight_DrawFilter.DropHightLightNode.Key);

            //Selection vor dem drag & drop merken
            DocumentNode docSel = null;
            // Only the first entry of m_dic_currentSelection is looked at. Example: if a page and
            // two documents are selected and the page comes first in the dictionary, only pSel is
            // set, so only ActivePageUid is restored afterwards.
            if(m_dic_currentSelection.Count != 0 && m_dic_currentSelection.First().Value is DocumentNode)
            {
                docSel = (DocumentNode)m_dic_currentSelection.First().Value;
            }
            PageNode pSel = null;
            if (m_dic_currentSelection.Count != 0 && m_dic_currentSelection.First().Value is PageNode)
            {
                pSel = (PageNode)m_dic_currentSelection.First().Value;
            }
            FolderNode fSel = null;
            if (m_dic_currentSelection.Count != 0 && m_dic_currentSelection.First().Value is FolderNode)
            {
                fSel = (FolderNode)m_dic_currentSelection.First().Value;
            }

            // Files dragged in from the file system carry the FileDrop format and are handled
            // entirely by DragdropOutside; no node keys are collected for them.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                DragdropOutside(e);
            }
            else
            {
                //Move tree nodes
                foreach (var item in m_dic_currentSelection)
                {
                    // Every selected key is moved, in the dictionary's enumeration order, not just
                    // the first one used for the snapshot.
                    arrMoveSource.Add(item.Key);
                }

                // The tree selection is emptied before moving; the active item is set again from
                // the snapshot after EndUpdate.
                this.ThmbTree.SelectedNodes.Clear();

                // The combined flag values and All match only when the draw filter reports exactly
                // that combination. Those cases, None and any other value leave the nodes where
                // they are.
                switch (UltraTree_DropHightLight_DrawFilter.DropLinePosition)
                {
                    case DropLinePositionEnum.None:
                        break;
                    case DropLinePositionEnum.OnNode | DropLinePositionEnum.BelowNode:
                        break;
                    case DropLinePositionEnum.AboveNode | DropLinePositionEnum.BelowNode:
                        break;
                    case DropLinePositionEnum.All:
                        break;
                    case DropLinePositionEnum.OnNode:
                        // Dropped onto a node: the selection is moved under the highlighted node's
                        // key with offset 0.
                        this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, 0);
                        break;

                    // Dropped above a node. With siblings A, B, C: above B, the target becomes C
                    // with offset -1. Above C, which has no next sibling, C itself is used with
                    // offset 1. Above A, the first sibling, A is used with offset 1.
                    case DropLinePositionEnum.AboveNode:
                        if (DropHightLightNode.GetSibling(NodePosition.First) != null)
                        {
                            if (DropHightLightNode.Key != DropHightLightNode.GetSibling(NodePosition.First).Key)
                            {
                                // GetSibling(Next) returns null when the highlighted node is the
                                // last sibling; the node itself is then used with offset 1.
                                UltraTreeNode nextSibling = DropHightLightNode.GetSibling(NodePosition.Next);
                                if (nextSibling != null)
                                {
                                    DropHightLightNode = nextSibling;
                                    this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, -1);
                                }
                                else
                                {
                                    this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, 1);
                                }
                            }
                            else
                            {
                                this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, 1);
                            }
                        }
                        else
                        {
                            this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, 1);
                        }

                        break;
                    case DropLinePositionEnum.BelowNode:
                        // Dropped below a node: the highlighted node itself is the target, with
                        // offset -1.
                        this._StackManager.Move(arrMoveSource.ToArray(), DropHightLightNode.Key, -1);
                        break;
                    default:
                        break;
                }
            }
            // Removes the drop line from the draw filter so it is not painted once the drop has
            // finished.
            this.UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
            this.m_bThmbAllowRefresh = true;
            _StackManager.EndUpdate();
            //Selection nach dem drag & droppan wieder init

            if(docSel != null)
            {
                // The three restores are independent weltador, but at most one of docSel, pSel and fSel
                // is set, because each test checks the type of the same first entry.
                _StackManager.ActiveDocumentUid = docSel.Key;
            }
            if(pSel != null)
            {
                _StackManager.ActivePageUid = pSel.Key;
            }
            if(fSel != null)
            {
                _StackManager.ActiveFolderUid = fSel.Key;
            }

            // Set back to true once the drop is done, on both the file path and the move path.
            this._bShowRadialMenu = true;
        }


        /// <summary>
        /// QueryContinueDrag Event
        /// Quelle: http://www.codeproject.com/KB/cs/dragescaping.aspx
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThmbTree_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Escape during a drag cancels it. The highlight must be cleared here because no
            // DragDrop event follows a cancelled drag, so ThmbTree_DragDrop never gets to clear
            // it.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
            }
        }

        /// <summary>
        /// Drop Hightlight Filter - Invalidate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UltraTree_DropHightLight_DrawFilter_Invalidate(object sender, EventArgs e)
        {
            // The draw filter raises this when its highlight changes; invalidating the whole tree
            // makes it repaint with the new or cleared drop line.
            ThmbTree.Invalidate();
        }

        /// <summary>
        /// OnDrop QueryStateAllowedForNode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UltraTree_DropHightLight_DrawFilter_QueryStateAllowedForNode(object sender, UltraTree_DropHightLight_DrawFilter_Class.QueryStateAllowedForNodeEventArgs e)
        {
        }

        /// <summary>
        /// Prüft ob ein Node ein Parent selected ist
        /// </summary>
        /// <param name="Node"></param>
        /// <returns></returns>
        private bool IsAnyParentSelected(UltraTreeNode Node)
        {
            // Loop through the parents and check if any one of them is selected
            for (UltraTreeNode node = Node.Parent; node != null; node = node.Parent)
            {
                // The loop starts at the parent, so the node's own selection state is ignored; a
                // top-level node has no parent and yields false.
                if (node.Selected)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When MultiSelect is not zero, it records the node and the point under the cursor before
        /// the base class handles the press; otherwise it only forwards the event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (MultiSelect != 0)
            {
                if (MultiSelect != TreeViewMultiSelect.NoMulti)
                {
                    // SelNode is cleared for every mode except NoMulti, so single-select mode
                    // keeps its remembered node.
                    SelNode = null;
                }
                tnMouseDown = ThmbTree.GetNodeFromPoint(e.X, e.Y);
                ptMouseDown = new Point(e.X, e.Y);
                ptMouseDownOrig = ptMouseDown;
                // Clicking below the last node gives no hit. The press is then tied to the last
                // visible node, found by starting at the last root node and following
                // NextVisibleNode until it is null. An empty tree leaves tnMouseDown null.
                if (tnMouseDown == null && ThmbTree.Nodes.Count > 0)
                {
                    tnMouseDown = ThmbTree.Nodes[ThmbTree.Nodes.Count - 1];
                    while (tnMouseDown.NextVisibleNode != null)
                    {
                        tnMouseDown = tnMouseDown.NextVisibleNode;
                    }
                }

                base.OnMouseDown(e);
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The property has no setter, so it always reports tvmsMultiSelect; the DefaultValue
        /// attribute only informs the designer and does not assign the field.
        /// </summary>
        [Browsable(true)]
        [Category("Behavior")]
        [Description("Decides the multi select characteristics of an UAThumb Control.")]
        [DefaultValue(TreeViewMultiSelect.Multi)]
        public TreeViewMultiSelect MultiSelect
        {
            get
            {
                return tvmsMultiSelect;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // A reversible frame is erased by drawing the same rectangle again. So when the
            // pointer leaves while a rubber band is shown, the frame is redrawn from the stored
            // screen points to remove it, and the flag is reset. Width and height are the signed
            // distances between the two points.
            if (MultiSelect != 0 && bRubberbandHasBeenPainted)
            {
                ControlPaint.DrawReversibleFrame(new Rectangle(ptMouseDownScreen.X, ptMouseDownScreen.Y, ptMouseMoveScreen.X - ptMouseDownScreen.X, ptMouseMoveScreen.Y - ptMouseDownScreen.Y), BackColor, FrameStyle.Dashed);
                bRubberbandHasBeenPainted = false;
            }
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Returns true only in NoMulti mode and only when tn is the remembered SelNode; in every
        /// other mode, and for null, the result is false.
        /// </summary>
        public bool IsTreeNodeSelected(UltraTreeNode tn)
        {
            bool flag = false;
            if (tn != null)
            {
                if (MultiSelect == TreeViewMultiSelect.NoMulti)
                {
                    if (SelNode == tn)
                    {
                        flag = true;
                    }
                }
            }
            return flag;
        }

        private void tsbCollapseAll_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Only the children of the stack root are collapsed, each with its subtree; the root
            // node itself stays as it is. Without a root node nothing happens.
            if (m_StapelRootNode != null)
            {
                foreach (UltraTreeNode item in m_StapelRootNode.Nodes)
                {
                    item.CollapseAll();
                }
            }

            Cursor.Current = Cursors.Default;
        }

        private void tsbExpandAll_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Mirrors the collapse handler: each child of the stack root is expanded together with
            // its whole subtree.
            if (m_StapelRootNode != null)
            {
                foreach (UltraTreeNode item in m_StapelRootNode.Nodes)
                {
                    item.ExpandAll();
                }
            }

            Cursor.Current = Cursors.Default;
        }


        //create folder
        private void AddMappe()
        {
            // The new folder is named from the current date in the current culture's month-day
            // pattern. Its position is the stack's current item count, so it follows the existing
            // items. It copies AutoOCR and AutoAnalyse from the stack and records the user's
            // abbreviation as its creator.
            CFolder newFolder = new CFolder(null, String.Format("Mappe {0}", System.DateTime.Now.ToString("M")),
                _stapel.Guid, _stapel.ItemCollection.Count, _stapel, Context.Modul);

            newFolder.AutoOCR = _stapel.AutoOCR;
            newFolder.AutoAnalyse = _stapel.AutoAnalyse;
            newFolder.Ersteller = Context.UserContext.Data.StrKuerzel;
            _stapel.AddFolder(newFolder);

           
            // Activating the new folder through the stack manager makes it the current item right
            // after it is added.
            _StackManager.ActiveFolderUid = newFolder.Guid;



            return;
        }

        private void AddPageOld()
        {
            // Loads files without a colour adjustment, whereas AddPage() passes the result of
            // GetAdjustColorType.
            AddPage(null);
        }

        private void AddPage()
        {
            AddPage(GetAdjustColorType());
        }

        private void AddPage(AdjustColorType? colorType)
        {
            // m_cmsTreeOpenningNode is the node the context menu was opened on and decides where
            // the files go. Without it, the method returns before any dialog is shown.
            if (m_cmsTreeOpenningNode == null)
                return;

            OpenFileDialog ofd = new OpenFileDialog();

            ofd.Multiselect = true;
            // An empty list means no extension check after the dialog; only the cash module keeps
            // it empty.
            string[] acceptedExtensions = new string[] { };

            if (_stapel.Modul == UniarchModul.UaCashmodul)
            {
                ofd.Filter = "Alle Dateien (*.*)|*.*|Bilder|*.tif;*.tiff|PDF-Dateien|*.pdf|Docuware|*.dwtiff"; //Docuware-Format hinzugefügt 
            }
            else
            {
                // An XR stack accepts only e-invoice XML files. It also switches AutoOCR and
                // AutoAnalyse on for the stack while the dialog is prepared, so they stay on even
                // if the user then cancels.
                if ((int)_stapel.StackType == (int)UAManagement.Capture.Stapel.StackTypes.XR)
                {
                    _stapel.AutoOCR = true;
                    _stapel.AutoAnalyse = true;

                    ofd.Filter = "E-Rechnung|*.xml";
                    acceptedExtensions = new string[] { "xml" };
                }
                else if (Context.UserContext.Data.XRechnungInSeperateStack)
                {
                    // When e-invoices go to a separate stack, XML is left out of both the filter
                    // and the accepted list.
                    acceptedExtensions = new string[] { "tif", "tiff", "pdf", "jpg", "dwtiff", "jpeg" };
                    ofd.Filter = "Dokumente|*.tif;*.tiff;*.pdf;*.dwtiff;*.jpg;*.jpeg|Bilder|*.tif;*.tiff|PDF-Dateien|*.pdf|Fotos|*.jpg;*.jpeg|Docuware|*.dwtiff"; //Docuware-Format hinzugefügt
                }
                else
                {
                    acceptedExtensions = new string[] { "tif", "tiff", "pdf", "jpg", "dwtiff", "jpeg", "xml" };
                    ofd.Filter = "Dokumente|*.tif;*.tiff;*.pdf;*.dwtiff;*.jpg;*.jpeg;*.xml|Bilder|*.tif;*.tiff|PDF-Dateien|*.pdf|Fotos|*.jpg;*.jpeg|Docuware|*.dwtiff|E-Rechnungen|*.xml"; //Docuware-Format hinzugefügt
                }
            }


            if (System.IO.Directory.Exists(Context.UserContext.Data.Dir_FileAdd))
            {
                ofd.InitialDirectory = Context.UserContext.Data.Dir_FileAdd;
            }
            else
            {
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            // RestoreDirectory is set for every OEM type except KNOENGINE.
            if (Context.SystemContext.Data.OEM != OEM_TYPE.KNOENGINE)
                ofd.RestoreDirectory = true;

            List<string> filenamesList = new List<string>();

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                if (acceptedExtensions.Length > 0)
                {
                    // A typed file name can get past the dialog filter, so the chosen names are
                    // checked against acceptedExtensions; if the check fails, nothing is loaded.
                    if (!CHelpFunctions.HasFileValidExtension(ofd.FileNames, acceptedExtensions))
                    {
                        MessageBox.Show("Die Dateiendung wird in diesem Kontext nicht unterstützt.", "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                // Processes pending window messages so the area behind the closed dialog can
                // repaint before the load starts.
                Application.DoEvents();

                bool deleteSourceFilesRequested = false;

                // Only the DMS and cash modules read a delete setting; for any other module the
                // deletion prompt never appears.
                if (_stapel.Modul == UniarchModul.UaDmsModul)
                {
                    deleteSourceFilesRequested = Context.UserContext.Data.ShowDelSourceFilesQryUD;
                }
                else if (_stapel.Modul == UniarchModul.UaCashmodul)
                {
                    deleteSourceFilesRequested = Context.UserContext.Data.ShowDelSourceFilesQryUC;
                }
                string lastPath = "";
                List<string> exceptions = new List<string>();
                foreach (string filename in ofd.FileNames)
                {
                    // In the DMS module an XML file is kept only if bIsXRechnung accepts it. A
                    // rejected file goes into exceptions with its name and a reason, and the loop
                    // moves on to the next file. The extension test turns ".xml" into "XML", so
                    // case does not matter.
                    if (Path.GetExtension(filename).Replace(".", "").ToUpper() == "XML" && _stapel.Modul == UniarchModul.UaDmsModul)
                    {
                        if (!CHelpers.bIsXRechnung(filename))
                        {
                            exceptions.Add($"{Path.GetFileName(filename)}\r\n\tKeine gültige E-Rechnung");
                            continue;
                        }
                    }

                    filenamesList.Add(filename);
                    // lastPath ends as the folder of the last accepted file. If every file was
                    // rejected, it stays empty and Dir_FileAdd becomes empty. The next dialog then
                    // falls back to the Personal folder because Directory.Exists fails.
                    lastPath = Path.GetDirectoryName(filename);
                }

                //Directory für das nächste Hinzufügen sichern, damit der Benutzer immer im vorher genutzten Ordner rumsuchen kannund nicht bei loctaldISC anfängt
                Context.UserContext.Data.Dir_FileAdd = lastPath;

                string exceptionMessage = "";
                if (exceptions.Count > 0)
                {
                    // The leading blank lines separate the XML rejections from the load errors
                    // that are joined in front of them in the detail text.
                    exceptionMessage = $"\n\n{string.Join("\n\n", exceptions.ToArray())}";
                }

                IEventNode selectedEventNode = m_cmsTreeOpenningNode as IEventNode;
                List<string> importedFiles = new List<string>();

                // The type of the node the context menu was opened on picks the target: the whole
                // stack, a folder found by DBUId, or a document found by DBUId.
                switch (selectedEventNode.EventNodeType)
                {
                    case UAContainerType.Stack:

                        {
                            List<string> errorFilenamesListT = new List<string>();
                            // The stack stays in update mode during the load and the error dialog,
                            // and is released before the case is left.
                            _stapel.BeginUpdate();
                            // A false result means the load stopped part way; files it never
                            // reached are in no error list, so none counts as loaded.
                            if (_stapel.AddFile(filenamesList, ref errorFilenamesListT, colorType: colorType))
                                importedFiles = GetImportedFiles(filenamesList, errorFilenamesListT);
                            if (errorFilenamesListT.Count > 0 || exceptions.Count > 0)
                            {
                                // The plural wording is used when more than one file was chosen or
                                // more than one XML file was rejected.
                                DetailMessageBox.Show(string.Format("Es sind Fehler beim Hinzufügen {0} aufgetreten.", filenamesList.Count > 1 || exceptions.Count > 1 ? "der Dateien" : "der Datei"), //Meldung anpassen
                                    "Datei hinzuladen", MessageBoxButtons.OK, MessageBoxIcon.Error, true,
                                        string.Join("\n\n", errorFilenamesListT.ToArray()) + exceptionMessage, false, true);
                            }
                            _stapel.EndUpdate();
                            break;
                        }
                    case UAContainerType.Folder:
                        {
                            // The folder is looked up by the node's DBUId and passed to AddFile as
                            // the target of the load.
                            CFolder openedFolder = _stapel.GetFolderFromID(selectedEventNode.DBUId);
                            List<string> errorFilenamesListF = new List<string>();
                            if (_stapel.AddFile(filenamesList, openedFolder, ref errorFilenamesListF, colorType: colorType))
                                importedFiles = GetImportedFiles(filenamesList, errorFilenamesListF);

                            if (errorFilenamesListF.Count > 0 || exceptions.Count > 0)
                            {
                                DetailMessageBox.Show(string.Format("Es sind Fehler beim Hinzufügen {0} aufgetreten.", filenamesList.Count > 1 || exceptions.Count > 1 ? "der Dateien" : "der Datei"),
                                    "Datei hinzuladen", MessageBoxButtons.OK, MessageBoxIcon.Error, true,
                                        string.Join("\n\n", errorFilenamesListF.ToArray()) + exceptionMessage, false, true);
                            }
                            break;
                        }
                    case UAContainerType.Document:
                        {
                            CCapUDDocument capVDoc = _stapel.GetDocumentFromID(selectedEventNode.DBUId);
                            // Position and folder id are read before the load, because when
                            // AutoAnalyse is on they are used afterwards to find the document to
                            // select.
                            int DocPos = capVDoc.Pos;
                            string FolderGuid = capVDoc.Folder_id;

                            Cursor = Cursors.WaitCursor;
                            List<string> errorFilenamesListC = new List<string>();
                            capVDoc.AddFile(filenamesList, true, ref errorFilenamesListC, Context.SystemContext.Resources.UAPasswdDialog, colorType: colorType);
                            // Here the return value of AddFile is not used, so the imported list
                            // is worked out from the error list alone.
                            importedFiles = GetImportedFiles(filenamesList, errorFilenamesListC);
                            if (errorFilenamesListC.Count > 0 || exceptions.Count > 0)
                            {
                                DetailMessageBox.Show(string.Format("Es sind Fehler beim Hinzufügen {0} aufgetreten.", filenamesList.Count > 1 || exceptions.Count > 1 ? "der Dateien" : "der Datei"),
                                    "Datei hinzuladen", MessageBoxButtons.OK, MessageBoxIcon.Error, true,
                                        string.Join("\n\n", errorFilenamesListC.ToArray()) + exceptionMessage, false, true);
                            }
                            Cursor = Cursors.Default;

                            CCapUDDocument selectDocument = null;

                            // Without AutoAnalyse the same document is selected. With it, the item
                            // at the saved one-based position in the saved folder is taken, so
                            // DocPos 3 selects ItemCollection[2]. A position of 0 or past the end,
                            // or a missing folder, selects nothing.
                            if (!capVDoc.AutoAnalyse)
                            {
                                selectDocument = capVDoc;
                            }
                            else
                            {
                                CFolder openedFolder = _stapel.GetFolderFromID(FolderGuid);
                                if (openedFolder != null && DocPos > 0 && DocPos <= openedFolder.ItemCollection.Count)
                                {
                                    selectDocument = openedFolder.ItemCollection[DocPos - 1] as CCapUDDocument;
                                }
                            }

                            if (selectDocument != null)
                            {
                                // If the document has pages, the last one becomes active; a
                                // document with no pages is activated itself.
                                if (selectDocument.ItemCollection.Count > 0)
                                {
                                    _stapel.StackManager.ActivePageUid = (selectDocument.ItemCollection.Last() as CPage).Data.SYS_ID;
                                }
                                else
                                {
                                    _stapel.StackManager.ActiveDocumentUid = selectDocument.Guid;
                                }
                            }

                            break;
                        }
                    // Adding files under a page is not supported, so nothing is loaded and no
                    // deletion prompt appears.
                    case UAContainerType.Page:
                    default:
                        break;
                }

                // Deletion covers only the files that were loaded without error.
                if (importedFiles.Count > 0 & deleteSourceFilesRequested)
                {
                    string Msg = "Sollen die Ursprungsdateien gelöscht werden?";
                    string Title = "Ursprungsdateien löschen";

                    if (MessageBox.Show(Msg, Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        bool error = false;

                        foreach (var item in importedFiles)
                        {
                            try
                            {
                                // A file that no longer exists is skipped. A failed delete only
                                // sets the flag, so the remaining files are still tried and one
                                // summary warning is shown at the end.
                                if (File.Exists(item))
                                { File.Delete(item); }
                            }
                            catch (Exception)
                            {
                                error = true;
                            }
                        }

                        if (error == true)
                            MessageBox.Show("Es konnten nicht alle Ursprungsdateien gelöscht werden.", Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                }
            }
        }

        private static List<string> GetImportedFiles(List<string> filenames, List<string> errors)
        {
            // A file counts as loaded unless some non-null error string contains its bare file
            // name, so errors that quote a full path still match. Example: choosing a.pdf and
            // b.pdf with the error "b.pdf: damaged" gives [a.pdf]; an empty error list returns
            // every name.
            return filenames.Where(f => !errors.Any(err => err != null && err.Contains(Path.GetFileName(f)))).ToList();
        }

        /// <summary>
        /// The toolbar button and the context-menu item both create a folder through AddMappe.
        /// </summary>
        private void tsbAddMappe_Click(object sender, EventArgs e)
        {
            AddMappe();
        }

        private void ThmbTree_DoubleClick(object sender, System.EventArgs e)
        {
            // The event arguments are treated as MouseEventArgs to find the node under the cursor;
            // a hit that is not an IEventNode is ignored.
            UltraTreeNode node = this.ThmbTree.GetNodeFromPoint(((MouseEventArgs)e).Location);
            if (node is IEventNode)
            {
                CStackManager stackManager = (this._stapel.StackManager);

                IEventNode eventNode = (IEventNode)node;

                // Double-clicking activates the node by key in the stack manager according to its
                // type; a stack node or any other type changes nothing.
                switch (eventNode.EventNodeType)
                {
                    case UAContainerType.Document:
                        stackManager.ActiveDocumentUid = node.Key;
                        break;
                    case UAContainerType.Folder:
                        stackManager.ActiveFolderUid = node.Key;
                        break;
                    case UAContainerType.Page:
                        stackManager.ActivePageUid = node.Key;
                        break;
                    default:
                        break;
                }
            }
        }

        private void tsmi_Without_Thmb_Click(object sender, EventArgs e)
        {
            // The four view entries act as one radio group: the clicked one is checked and the
            // other three are cleared.
            tsmi_Without_Thmb.Checked = true;
            tsmi_WithBigThumb.Checked = false;
            tsmi_WhithSmallThumb.Checked = false;
            tsmi_Without_Thmb_Without_Tooltip.Checked = false;


            // The tree is rebuilt only when the mode actually changes, so switching between the
            // two no-thumbnail entries only toggles the tooltip setting.
            if (m_ThumbModus != UAThumbModus.NOTHUMB)
            {
                m_ThumbModus = UAThumbModus.NOTHUMB;
                UpdateThumbModus();
            }

           
            // Tooltips by page are switched on, and listeners notified, only when the setting was
            // off, so repeated clicks raise no event.
            if (!Context.UserContext.Data.ShowToolTipByPages)
            {
                Context.UserContext.Data.ShowToolTipByPages = true;

                //Event für Parent-Grid für Tooltip-Anzeige
                if (ShowToolTipByPages_Changed != null)
                {
                    ShowToolTipByPages_Changed(this, new EventArgs());
                }
            }
        }

        private void tsmi_WhithSmallThumb_Click(object sender, EventArgs e)
        {
            this.tsmi_WhithSmallThumb.Checked = true;
            this.tsmi_WithBigThumb.Checked = false;
            this.tsmi_Without_Thmb.Checked = false;
            this.tsmi_Without_Thmb_Without_Tooltip.Checked = false;

            // Unlike the no-thumbnail handlers, this rebuilds the tree even if small thumbnails
            // are already shown. The mode name is stored as a string in the user data.
            this.m_ThumbModus = UAThumbModus.SMALLTHUMB;
            Context.UserContext.Data.THMB_ViewFilter = this.m_ThumbModus.ToString();

            this.ThmbTree.BeginUpdate();
            this.buildTree();

            // Re-applies the active-item appearance to the freshly built nodes inside the update
            // bracket, so the tree is drawn once.
            this.SetActivAppreanceByOldAktive(true);

            this.ThmbTree.EndUpdate();

        }

        private void tsmi_WithBigThumb_Click(object sender, EventArgs e)
        {
            this.tsmi_WithBigThumb.Checked = true;
            this.tsmi_WhithSmallThumb.Checked = false;
            this.tsmi_Without_Thmb.Checked = false;
            this.tsmi_Without_Thmb_Without_Tooltip.Checked = false;

            // Stores the mode and rebuilds the tree like the small-thumb handler, but does not
            // call SetActivAppreanceByOldAktive afterwards.
            this.m_ThumbModus = UAThumbModus.BIGTHUMB;
            Context.UserContext.Data.THMB_ViewFilter = this.m_ThumbModus.ToString();

            this.ThmbTree.BeginUpdate();
            this.buildTree();

            this.ThmbTree.EndUpdate();
        }

        private void tsmi_Without_Thmb_Without_Tooltip_Click(object sender, EventArgs e)
        {
            tsmi_Without_Thmb_Without_Tooltip.Checked = true;
            tsmi_WhithSmallThumb.Checked = false;
            tsmi_WithBigThumb.Checked = false;
            tsmi_Without_Thmb.Checked = false;
           

            if (m_ThumbModus != UAThumbModus.NOTHUMB)
            {
                m_ThumbModus = UAThumbModus.NOTHUMB;
                UpdateThumbModus();
            }
          

            // Mirrors the plain no-thumbnail handler: tooltips are switched off, and the event
            // raised, only when they were on.
            if (Context.UserContext.Data.ShowToolTipByPages)
            {
                Context.UserContext.Data.ShowToolTipByPages = false;

                //Event für Parent-Grid für Tooltip-Anzeige
                if (ShowToolTipByPages_Changed != null)
                {
                    ShowToolTipByPages_Changed(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Shared by the no-thumbnail handlers. It stores the mode name, then rebuilds the tree and
        /// re-applies the active appearance between BeginUpdate and EndUpdate.
        /// </summary>
        private void UpdateThumbModus()
        {
            Context.UserContext.Data.THMB_ViewFilter = this.m_ThumbModus.ToString();

            this.ThmbTree.BeginUpdate();
            this.buildTree();
            this.SetActivAppreanceByOldAktive(true);

            this.ThmbTree.EndUpdate();
        }



        private void ThmbTree_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point is stored for every button, overwriting any value OnMouseDown set.
            ptMouseDownOrig = new Point(e.X, e.Y);

            if (e.Button == MouseButtons.Right)
            {
                UltraTreeNode nodeUnderMouse = ThmbTree.GetNodeFromPoint(ptMouseDownOrig);

                // A right click on empty space drops the whole selection.
                if (nodeUnderMouse == null && ThmbTree.SelectedNodes.Count != 0)
                {
                    ThmbTree.SelectedNodes.Clear();
                }

                if (nodeUnderMouse != null)
                {
                    // A disabled node gets the cmsJOB_WORKING menu instead; the menu is not set
                    // back in this handler.
                    if (!nodeUnderMouse.Enabled)
                        ThmbTree.ContextMenuStrip = cmsJOB_WORKING;


                    // A right click on an unselected node makes it the only selection. On a node
                    // that is already selected, the current multi-selection is kept so the menu
                    // acts on all of it.
                    if (ThmbTree.SelectedNodes.Count == 0)
                    {
                        nodeUnderMouse.Selected = true;
                    }
                    else
                    {
                        if (!nodeUnderMouse.Selected)
                        {
                            ThmbTree.SelectedNodes.Clear();
                            nodeUnderMouse.Selected = true;
                        }
                    }

                }

            }
            else if (e.Button == MouseButtons.Middle && Context.SystemContext.Data.ScanClientModusUD)
            {
                // In scan-client mode the middle button calls ReactTouchAndHold at the press
                // point, with true for a document node and false for a page node; other nodes are
                // ignored.
                UltraTreeNode nodeUnderMouse = ThmbTree.GetNodeFromPoint(ptMouseDownOrig);
                if (nodeUnderMouse is DocumentNode)
                    ReactTouchAndHold(ptMouseDownOrig, true);
                else if (nodeUnderMouse is PageNode)
                    ReactTouchAndHold(ptMouseDownOrig, false);
            }
        }



        private void tsmi_AddMappe_Click(object sender, EventArgs e)
        {
            AddMappe();
        }
    }
}
