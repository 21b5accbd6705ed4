/*
 * Deletes the folders, documents or pages selected in the thumbnail tree, deskews selected pages,
 * and routes the tree's context-menu clicks to these actions and to printing, OCR and job sending.
 * A delete runs through DeleteElementsFromSelected. It picks one of the selection dictionaries the
 * control keeps, refuses when read-only or auto-job-busy items are selected, and asks for
 * confirmation unless ScanClientModusUD is set. It then hands the node keys to StapelManager.
 * Before anything is deleted, GetNextVisbleNode picks the node that should become active, because
 * the nodes it walks may be gone afterwards. SetActiveFromNode then writes that node's key into
 * the matching active-UID property of _StackManager, or falls back to a folder or an empty state
 * when no node was found.
 */
#define VE_30
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Ionic.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Dralalio;
using Dralalio.Common;
using Dralalio.TypeUtils;
using Dralalio.UACommonControls;
using Dralalio.UACommonUD;
using common_cs;
using UAManagement;
using Dralalio.DB;
namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, Dralalio.UACommonUD.IDocumentIDsSelectable
    {
        /// <summary>
        /// Deletes the current selection of one kind, chosen by nodeType. Folder, Document and Page
        /// map to m_dicSelectedFolderExtra, m_dicSelectedDocumentsExtra and
        /// m_dicSelectedPagesExtraUnlocked. NONE lets the method infer the kind from whichever of
        /// those three is non-empty. Any other value, Stack included, leaves dicCurrent null, and
        /// the method returns without doing anything.
        /// </summary>
        private void DeleteElementsFromSelected(UAContainerType nodeType)
        {
            Dictionary<string, UltraTreeNode> dicCurrent = null;
            switch (nodeType)
            {
                // With NONE, each of the three dictionaries is tested and iTest counts the
                // non-empty ones. nodeType is overwritten with the kind found, so the later
                // switches see Folder, Document or Page. Example: two selected folders plus one
                // selected page give iTest 2, and the method returns without asking, because the
                // selection is mixed. An empty selection gives iTest 0 and also returns.
                case UAContainerType.NONE:
                    int iTest = 0;
                    if (this.m_dicSelectedFolderExtra.Count > 0)
                    {
                        dicCurrent = m_dicSelectedFolderExtra;
                        nodeType = UAContainerType.Folder;
                        iTest++;
                    }

                    if (this.m_dicSelectedDocumentsExtra.Count > 0)
                    {
                        dicCurrent = m_dicSelectedDocumentsExtra;
                        nodeType = UAContainerType.Document;
                        iTest++;
                    }

                    if (this.m_dicSelectedPagesExtraUnlocked.Count > 0)
                    {
                        dicCurrent = m_dicSelectedPagesExtraUnlocked;
                        nodeType = UAContainerType.Page;
                        iTest++;
                    }

                    if (iTest != 1) return;
                    break;
                case UAContainerType.Folder:
                    dicCurrent = m_dicSelectedFolderExtra;
                    break;
                case UAContainerType.Document:
                    dicCurrent = m_dicSelectedDocumentsExtra;
                    break;
                case UAContainerType.Page:
                    dicCurrent = m_dicSelectedPagesExtraUnlocked;
                    break;
                default:
                    break;
            }
            if (dicCurrent == null)
            {
                return;
            }

            // Nothing happens without a StapelManager or with an empty dictionary. This test
            // matters for explicit nodeType values, which skip the emptiness checks done in the
            // NONE branch.
            if (this.StapelManager != null)
            {
                if (dicCurrent.Count > 0)
                {
                    // lstLockedNodes is filled only by the folder branch, with selected folders
                    // whose key _stapel does not find. It does not stop the deletion and is only
                    // written to the debug output after the question was answered.
                    List<UltraTreeNode> lstLockedNodes = new List<UltraTreeNode>();

                    MessageBoxIcon mbi = MessageBoxIcon.Question;
                    string strWinText = "Löschen";
                    string strMsg = "Sind Sie sicher?";
                    // The refusal text is built once for every kind. With more than one selected
                    // item it gains an extra word, so a single item and several items get slightly
                    // different wording.
                    string strMsgLocked = string.Format("Die Auswahl enthält{0} ein nicht löschbares Element.\nDer Vorgang wird abgebrochen.",
                                                         dicCurrent.Count > 1 ? " mindestens" : "");

                    // Each branch sets the window title in singular or plural and refuses the
                    // whole action as soon as the matching read-only dictionary has any entry. It
                    // may also swap the default question for a warning with the exclamation icon.
                    switch (nodeType)
                    {
                        case UAContainerType.Folder:
                            string strFolderText = "Mappe";
                            if (dicCurrent.Count > 1)
                            {
                                strFolderText = "Mappen";
                            }
                            strWinText = string.Format("{0} löschen", strFolderText);
                            if (this.m_dicSelectedFolderExtraReadOnly.Count > 0)
                            {
                                MessageBox.Show(strMsgLocked, strWinText,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            // This check only runs while some auto job is working. One folder of
                            // type JOB_WORKING, or one disabled child node in any selected folder, is
                            // enough to block the whole deletion.
                            if (Stapel.WorkingAutoJobsFunc.Length > 0)
                            {
                                // Both the inner and the outer loop stop at the first hit, so
                                // later folders are not inspected. The result of the as FolderNode
                                // cast is dereferenced directly, so every entry of the folder
                                // selection must be a FolderNode here.
                                bool bAllWorking = false;
                                foreach (KeyValuePair<string, UltraTreeNode> item in dicCurrent)
                                {
                                    //alle Heftungen sind in Arbeit (AutoJob)
                                    if ((item.Value as FolderNode).FolderType == FolderTypes.JOB_WORKING)
                                    {
                                        bAllWorking = true;
                                        break;
                                    }


                                    // Only the direct children of each selected folder are
                                    // checked. One disabled child counts the same as a folder of
                                    // type JOB_WORKING.
                                    if (item.Value.HasNodes)
                                    {
                                        foreach (UltraTreeNode doc in item.Value.Nodes)
                                        {
                                            if (!doc.Enabled)
                                            {
                                                bAllWorking = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (bAllWorking)
                                        break;
                                }

                                if (bAllWorking)
                                {
                                    MessageBox.Show(strMsgLocked, strWinText,
                                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }

                            // This loop only chooses the text and icon of the question; it never
                            // blocks. A folder that _stapel finds with anything unarchived ends
                            // the loop and switches to the warning. A fully archived folder is
                            // skipped, and a key that _stapel does not know goes to
                            // lstLockedNodes. Example: with three folders, the first fully
                            // archived and the second holding one unarchived document, the warning
                            // is chosen after two iterations and the third folder is not looked
                            // at.
                            bool bNotAllArchived = false;
                            foreach (KeyValuePair<string, UltraTreeNode> item in dicCurrent)
                            {
                                CFolder folder = _stapel.GetFolderFromID(item.Key);
                                if (folder != null)
                                {
                                    if (!folder.HasAnyUnArchived())
                                    {
                                        continue;
                                    }
                                    bNotAllArchived = true;
                                    break;
                                }
                                lstLockedNodes.Add(item.Value);
                            }
                            if (bNotAllArchived)
                            {
                                mbi = MessageBoxIcon.Exclamation;
                                strMsg = string.Format("Es befindet sich mindestens eine \nnicht archivierte Heftung in der Auswahl.\n\n Möchten Sie die {0} immer noch löschen?", strFolderText);
                            }
                            else if (m_dicSelectedFolderExtra.Count > 1)
                            {
                                // In the folder branch dicCurrent is m_dicSelectedFolderExtra as
                                // well, so this count is the same selection count used for the
                                // plural title.
                                strMsg = string.Format("Sind Sie sicher, dass Sie die markierten Mappen und deren Inhalte löschen möchten?");
                            }
                            else
                            {
                                strMsg = string.Format("Sind Sie sicher, dass Sie die markierte Mappe und deren Inhalte löschen möchten?");
                            }
                            break;
                        case UAContainerType.Document:
                            string strTmp = "Heftung";
                            if (dicCurrent.Count > 1)
                            {
                                strTmp = "Heftungen";
                            }
                            strWinText = string.Format("{0} löschen", strTmp);
                            if (this.m_dicSelectedDocsExtraReadOnly.Count > 0)
                            {
                                MessageBox.Show(strMsgLocked, strWinText,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                            // bNichtArchi becomes true at the first node for which
                            // IsDocArchivedIntern returns false. Like the folder check, it only
                            // changes the text and icon of the question and does not block the
                            // deletion.
                            bool bNichtArchi = false;
                            foreach (UltraTreeNode item in dicCurrent.Values)
                            {
                                if (!IsDocArchivedIntern(item))
                                {
                                    bNichtArchi = true;
                                    break;
                                }
                            }
                            if (bNichtArchi)
                            {
                                mbi = MessageBoxIcon.Exclamation;
                                strMsg = string.Format("Es befindet sich mindestens eine \nnicht archivierte Heftung in der Auswahl.\n\n Möchten Sie die {0} immer noch löschen?", strTmp);
                            }
                            break;
                        case UAContainerType.Page:
                            string strPage = "Seite";
                            if (dicCurrent.Count > 1)
                            {
                                strPage = "Seiten";
                            }
                            strWinText = string.Format("{0} löschen", strPage);
                            // Pages get only the read-only check. They keep the general question
                            // with the question icon.
                            if (this.m_dicSelectedPagesExtraReadOnly.Count > 0)
                            {
                                MessageBox.Show(strMsgLocked, strWinText,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }

                            break;
                        default:
                            break;
                    }
                    //bei ScanClientModusUD nicht nachfragen
                    DialogResult dlgRes = DialogResult.Yes;
                    // When ScanClientModusUD is set, dlgRes stays Yes, so the deletion runs
                    // without any dialog, and the debug output of lstLockedNodes is skipped too.
                    // Button2 makes No the default answer of the dialog.
                    if (!Context.SystemContext.Data.ScanClientModusUD)
                    {
                        dlgRes = MessageBox.Show(this, strMsg, strWinText,
                            MessageBoxButtons.YesNo, mbi, MessageBoxDefaultButton.Button2);
                        if (lstLockedNodes.Count > 0)
                        {
                            //eine oder mehrere Mappen koennen nicht geloescht werden
                            foreach (UltraTreeNode utnLocked in lstLockedNodes)
                            {
                                // Entries come only from the folder branch, which is why they are
                                // treated as FolderNode when their DBUId is written.
                                Debug.WriteLineIf(Context.SystemContext.Data.doShowDebugClick, (utnLocked as FolderNode).DBUId);
                            }
                        }
                    }


                    if (dlgRes == DialogResult.Yes)
                    {
                        // arr holds the Key property of each node in dicCurrent, in the
                        // dictionary's enumeration order. These node keys, not the dictionary's
                        // own string keys, are what StapelManager receives.
                        string[] arr = GetStrKeyArrayFromDict(dicCurrent);

                        // The follow-up node must be found now, while the selected nodes are still
                        // in the tree, because after the StapelManager calls the nodes searched
                        // from here may no longer exist. The search starts at the last node in
                        // dicCurrent's enumeration order. dicCurrent is passed as the set of nodes
                        // that the parts of the search consulting it may not return.
                        UltraTreeNode utnLast = dicCurrent.Last().Value;
                        UltraTreeNode utnSelectedAfterDel = GetNextVisbleNode(utnLast, dicCurrent);

                        // Application.DoEvents processes pending window messages, so the wait
                        // cursor can appear before the deletion keeps the UI thread busy.
                        Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        Application.DoEvents();

                        if (arr.Length > 0)
                        {
                            switch (nodeType)
                            {
                                case UAContainerType.NONE:
                                    break;
                                case UAContainerType.Folder:
                                    // Example: folder A has two deletable documents, and folder B
                                    // has one deletable and one refusing document. This ends in
                                    // DeleteFolderFromID with A and DeleteDocumentFromID with B's
                                    // deletable document, while B itself stays.
                                    // StapelManager.GetFolderFromID is dereferenced directly, so
                                    // every key in arr must name a folder that StapelManager
                                    // knows.
                                    List<string> lstAllFolderDocs = new List<string>();
                                    List<string> lstDelFolders = new List<string>();
                                    bool foundDocsThatAreNotFix = false;

                                    // foundDocsThatAreNotFix records whether any folder holds a
                                    // document that may not be deleted. Each folder is judged on
                                    // its own: folders without such documents are added to
                                    // lstDelFolders, and for the others only their deletable
                                    // documents are collected.
                                    foreach (string folderUid in arr)
                                    {
                                        bool folderHasFixDoc = false;
                                        List<string> lstFolderDocs = new List<string>();
                                        foreach (CCapUDDocument doc in StapelManager.GetFolderFromID(folderUid).ItemCollection)
                                        {
                                            if (!doc.AllowDelete())
                                            { //Ordner auf keinen Fall loeschen, darunter liegender Doc kann nicht geloescht werden
                                                folderHasFixDoc = true;
                                                foundDocsThatAreNotFix = true;
                                            }
                                            else
                                            {
                                                lstFolderDocs.Add(doc.Guid);
                                            }
                                        }

                                        if (!folderHasFixDoc)
                                        {
                                            lstDelFolders.Add(folderUid);
                                        }
                                        else
                                        {
                                            lstAllFolderDocs.AddRange(lstFolderDocs);
                                        }
                                    }
                                    // Folder deletion runs before document deletion, and each
                                    // receives all of its keys in a single array call.
                                    if (lstDelFolders.Count > 0)
                                    {
                                        StapelManager.DeleteFolderFromID(lstDelFolders.ToArray());
                                    }
                                    // A folder whose documents all refuse deletion adds nothing to
                                    // lstAllFolderDocs, so the document call is skipped when
                                    // nothing deletable is left in the kept folders.
                                    if (lstAllFolderDocs.Count > 0 && foundDocsThatAreNotFix)
                                    {
                                        //manuell Docs loeschen, da der Ordner selbst nicht geloescht werden darf
                                        StapelManager.DeleteDocumentFromID(lstAllFolderDocs.ToArray());
                                    }
                                    // The notice is shown after the deletions and only once,
                                    // however many folders or documents were affected.
                                    if (foundDocsThatAreNotFix)
                                    {
                                        MessageBox.Show("In Ihrer Auswahl befanden sich Dokumente mit dem mit dem Status 'Fix'.\r\n\r\nDiese konnten nicht gelöscht werden.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    break;
                                case UAContainerType.Document:
                                    // This loop only decides whether the notice is shown. Keys for
                                    // which GetDocumentFromID returns null are ignored here, and
                                    // after the first refusing document the flag stays true. All
                                    // keys, refusing ones included, are still passed to
                                    // DeleteDocumentFromID, and the notice tells the user that the
                                    // refusing ones were not deleted.
                                    bool bFoundNotFixDoc = false;
                                    foreach (string docUid in arr)
                                    {
                                        CCapUDDocument doc = StapelManager.GetDocumentFromID(docUid);
                                        if (doc != null && !doc.AllowDelete() && !bFoundNotFixDoc)
                                        {
                                            bFoundNotFixDoc = true;
                                        }
                                    }
                                    StapelManager.DeleteDocumentFromID(arr);
                                    if (bFoundNotFixDoc)
                                    {
                                        MessageBox.Show("In Ihrer Auswahl befanden sich Dokumente mit dem mit dem Status 'Fix'.\r\n\r\nDiese konnten nicht gelöscht werden.", "Löschen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    break;
                                case UAContainerType.Page:
                                    // Pages have no per-item check at this point. They come from
                                    // the unlocked page selection, and a non-empty read-only page
                                    // selection already ended the method above.
                                    StapelManager.DeletePagesFromId(arr);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // A null utnSelectedAfterDel sends SetActiveFromNode into its fallback
                        // path. The cursor is reset only here, but every early return above
                        // happens before the cursor was changed.
                        SetActiveFromNode(utnSelectedAfterDel);
                        Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Makes utn the active element by writing its Key into the _StackManager property that
        /// matches its EventNodeType. Page, document and folder nodes set ActivePageUid,
        /// ActiveDocumentUid or ActiveFolderUid. The IEventNode cast result is dereferenced
        /// directly, so any non-null utn must implement IEventNode.
        /// </summary>
        private void SetActiveFromNode(UltraTreeNode utn)
        {
            if (utn != null)
            {
                switch ((utn as IEventNode).EventNodeType)
                {
                    // NONE and Stack do not use utn's key at all: the key of the first root node
                    // of ThmbTree becomes ActiveStackUid. Nothing changes when the tree has no
                    // nodes.
                    case UAContainerType.NONE:
                    case UAContainerType.Stack:
                        if (this.ThmbTree.Nodes.Count > 0)
                        {
                            _StackManager.ActiveStackUid = this.ThmbTree.Nodes[0].Key;
                        }
                        break;
                    case UAContainerType.Folder:
                        _StackManager.ActiveFolderUid = utn.Key;
                        break;
                    case UAContainerType.Document:
                        _StackManager.ActiveDocumentUid = utn.Key;
                        break;
                    case UAContainerType.Page:
                        _StackManager.ActivePageUid = utn.Key;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                //es muss sich etwas tun, es gibt keine Nodes mehr
                string strActiveFolderUId = _StackManager.ActiveFolderUid;
                // With no node to activate, the current active folder is kept only if its UID is
                // non-empty and _stapel still finds a folder for it. In that case the same UID is
                // assigned again rather than left untouched.
                if (!string.IsNullOrEmpty(strActiveFolderUId) &&
                    _stapel.GetFolderFromID(strActiveFolderUId) != null)
                {
                    _StackManager.ActiveFolderUid = strActiveFolderUId;
                }
                else
                {
                    // Only the first item of _stapel is considered; later items are not searched.
                    // When the collection is empty or its first item is not a CFolder, the page,
                    // document and folder UIDs are all set to empty strings, in that order.
                    if (_stapel.ItemCollection.Count > 0
                        && _stapel.ItemCollection[0] is CFolder)
                    {
                        _StackManager.ActiveFolderUid = ((CFolder)_stapel.ItemCollection[0]).Guid;
                    }
                    else
                    {
                        _StackManager.ActivePageUid = "";
                        _StackManager.ActiveDocumentUid = "";
                        _StackManager.ActiveFolderUid = "";
                    }
                }
            }
        }

        /// <summary>
        /// sucht von utn aus nach dem naechten sichtbaren Node
        /// Ordner, Heftung, nachrfolgender Ordner, Seite, vorherige Heftung
        /// </summary>
        /// <param name="dicNotAllowed">Nodes, die auf keinen Fall ggf. den Ergbnissnode darstellen duerfen</param>
        private UltraTreeNode GetNextVisbleNode(UltraTreeNode utn, Dictionary<string, UltraTreeNode> dicNotAllowed)
        {
            // Finds the node to activate, starting from utn, once the nodes in dicNotAllowed are
            // gone. Forward searches for Visible nodes after utn run first. Backward searches run
            // last, and most of their steps skip keys found in dicNotAllowed. The result is null
            // for a null utn, for NONE, and when no candidate exists in either direction.
            if (utn == null)
            {
                return null;
            }

            UltraTreeNode utnVisible = null;
            UAContainerType type = (utn as IEventNode).EventNodeType;
            switch (type)
            {
                case UAContainerType.NONE:
                    break;
                // For a stack node the result is the first child of the first root node, whatever
                // its visibility. ThmbTree.Nodes[0] is read directly, so the tree needs at least
                // one root node here.
                case UAContainerType.Stack:

                    if (this.ThmbTree.Nodes != null)
                    {
                        if (this.ThmbTree.Nodes[0].HasNodes)
                        {
                            utnVisible = this.ThmbTree.Nodes[0].Nodes[0];
                        }
                    }
                    break;
                case UAContainerType.Folder:
                    // For a folder, the following sibling folders are scanned in order. A folder
                    // with children yields its first Visible child, and a folder whose children
                    // are all hidden is passed over. A folder without children is itself the
                    // result. Example: after folder F come G with only hidden documents and H with
                    // no documents; the result is H. This forward scan does not consult
                    // dicNotAllowed.
                    UltraTreeNode siblingA = utn.GetSibling(NodePosition.Next);
                    while (siblingA != null)
                    {
                        //dieser Ordner hat keine Docs
                        if (siblingA.HasNodes)
                        {
                            foreach (UltraTreeNode item in siblingA.Nodes)
                            {
                                if (item.Visible)
                                {
                                    utnVisible = item;
                                    break;
                                }
                            }
                            //kein passendes Doc gefunden
                            if (utnVisible != null)
                                break;
                        }
                        else
                        {
                            utnVisible = siblingA;
                            break;
                        }
                        siblingA = siblingA.GetSibling(NodePosition.Next);
                    }
                    //gar kein passendes Doc gefunden, dann nach Ordner mit Docs suchen
                    if (utnVisible != null)
                        break;

                    // If nothing follows, earlier folders are scanned backwards, and folders whose
                    // key is in dicNotAllowed are skipped. For each remaining folder only its
                    // first Visible document counts: the result is that document's last child if
                    // it has children, else the document itself. A previous folder with no visible
                    // document is passed over and is never returned itself.
                    UltraTreeNode siblingB = utn.GetSibling(NodePosition.Previous);
                    bool foundB = true;
                    // foundB is true only for an existing previous sibling whose key differs from
                    // utn's. The same test ends each later iteration.
                    foundB = siblingB != null && siblingB.Key != utn.Key ? true : false;

                    while (foundB)
                    {
                        if (siblingB != null && !dicNotAllowed.ContainsKey(siblingB.Key))
                        {
                            foreach (UltraTreeNode item in siblingB.Nodes)
                            {
                                if (item.Visible)
                                {
                                    if (item.HasNodes)
                                    {
                                        utnVisible = item.Nodes[item.Nodes.Count - 1];
                                    }
                                    else
                                    {
                                        utnVisible = item;
                                    }
                                    break;
                                }
                            }
                        }
                        //passendes Doc gefunden, aus der while schleife springen, da veraendert sich auch utnVisible nicht mehr
                        if (utnVisible != null)
                            break;
                        siblingB = siblingB.GetSibling(NodePosition.Previous);
                        foundB = siblingB != null && siblingB.Key != utn.Key ? true : false;
                    }
                    break;
                case UAContainerType.Document:
                    //ist utn ein Document, dann zwei Moeglich keiten:
                    // 1. Eine ist ein folgendes Doc innerhalb es Ordners
                    // 2. es ist ein Doc ueber einen Ordnerwechsel
                    UltraTreeNode siblingDoc = utn.GetSibling(NodePosition.Next);

                    // Document case, step one: the following documents in the same folder are
                    // scanned. The first Visible one yields its first child if it has children,
                    // else itself.
                    while (siblingDoc != null)
                    {
                        if (siblingDoc.Visible)
                        {
                            if (siblingDoc.HasNodes)
                            {
                                utnVisible = siblingDoc.Nodes[0];
                            }
                            else
                            {
                                utnVisible = siblingDoc;
                            }
                            break;
                        }
                        siblingDoc = siblingDoc.GetSibling(NodePosition.Next);
                    }
                    if (utnVisible != null)
                        break;
                    // Step two is left out when ScanClientModusUD is set. It scans the folders
                    // after utn's parent the same way the folder case does: the first Visible
                    // document of a folder with children, or a childless folder itself. In
                    // scan-client mode the search therefore never moves into a following folder.
                    if (!Context.SystemContext.Data.ScanClientModusUD)
                    {

                        UltraTreeNode ulAfterParentA = utn.Parent.GetSibling(NodePosition.Next);
                        while (ulAfterParentA != null)
                        {
                            //dieser Ordner hat keine Pages
                            if (ulAfterParentA.HasNodes)
                            {
                                foreach (UltraTreeNode item in ulAfterParentA.Nodes)
                                {
                                    if (item.Visible)
                                    {
                                        utnVisible = item;
                                        break;
                                    }
                                }
                                //kein passendes Doc gefunden
                                if (utnVisible != null)
                                    break;
                            }
                            else
                            {
                                utnVisible = ulAfterParentA;
                                break;
                            }
                            ulAfterParentA = ulAfterParentA.GetSibling(NodePosition.Next);
                        }
                        //gar kein passendes Doc gefunden, dann nach Ordner mit Docs suchen
                        if (utnVisible != null)
                            break;
                    }

                    // Step three walks backwards starting at utn itself. So utn, or its last
                    // child, is the result when utn is Visible and its key is not in
                    // dicNotAllowed. Otherwise each earlier sibling is tried, and a hit yields its
                    // last child when it has children, else itself. The loop condition is checked
                    // only after each step and ends the walk when no previous sibling is left.
                    UltraTreeNode ulPrevSibling = utn;
                    for (bool bFoundULDoc = true; bFoundULDoc; bFoundULDoc = ulPrevSibling != null && ulPrevSibling.Key != utn.Key)
                    {
                        if (!dicNotAllowed.ContainsKey(ulPrevSibling.Key)
                            && ulPrevSibling.Visible)
                        {
                            if (ulPrevSibling.HasNodes)
                            {
                                utnVisible = ulPrevSibling.Nodes[ulPrevSibling.Nodes.Count - 1];
                            }
                            else
                            {
                                utnVisible = ulPrevSibling;
                            }
                            break;
                        }
                        ulPrevSibling = ulPrevSibling.GetSibling(NodePosition.Previous);
                    }

                    break;
                case UAContainerType.Page:

                    //naechste Seite santdort
                    UltraTreeNode ulSiblingNext = utn.GetSibling(NodePosition.Next);
                    // Page case: the very next page in the same document is taken without checking
                    // Visible or dicNotAllowed.
                    if (ulSiblingNext != null)
                    {
                        utnVisible = ulSiblingNext;
                        break;
                    }

                    //naechples UL (innerhalb der Heftung)
                    UltraTreeNode siblingPage = utn.Parent.GetSibling(NodePosition.Next);

                    // Otherwise the first Visible document after the parent document is returned.
                    // The result is the document itself, not one of its pages.
                    while (siblingPage != null)
                    {
                        if (siblingPage.Visible)
                        {
                            utnVisible = siblingPage;
                            break;
                        }
                        siblingPage = siblingPage.GetSibling(NodePosition.Next);
                    }

                    if (utnVisible != null)
                        break;

                    // Outside scan-client mode, the folders after the grandparent are scanned as
                    // in the folder case. utn.Parent.Parent is dereferenced, so a page must sit
                    // two levels below a folder here.
                    if (!Context.SystemContext.Data.ScanClientModusUD)
                    {
                        //naechster Ordner
                        UltraTreeNode ulAfterParentB = utn.Parent.Parent.GetSibling(NodePosition.Next);
                        while (ulAfterParentB != null)
                        {
                            //dieser Ordner hat keine Docs
                            if (ulAfterParentB.HasNodes)
                            {
                                foreach (UltraTreeNode item in ulAfterParentB.Nodes)
                                {
                                    if (item.Visible)
                                    {
                                        utnVisible = item;
                                        break;
                                    }
                                }
                                //kein passendes Doc gefunden
                                if (utnVisible != null)
                                    break;
                            }
                            else
                            {
                                utnVisible = ulAfterParentB;
                                break;
                            }
                            ulAfterParentB = ulAfterParentB.GetSibling(NodePosition.Next);
                        }
                        //gar kein passendes Doc gefunden, dann nach Ordner mit Docs suchen
                        if (utnVisible != null)
                            break;
                    }

                    //es wurde nichts passendes gefunden, dann in der Heftung nach links springen
                    if (utn.Parent.Nodes.Count > 1)
                    {
                        //Suche nach vorheriger Seite
                        siblingPage = utn.GetSibling(NodePosition.Previous);
                        // Earlier pages of the same document are tried from right to left. Keys in
                        // dicNotAllowed are skipped, but Visible is not checked. The Count > 1
                        // guard skips this walk for a document with a single page.
                        while (siblingPage != null)
                        {
                            if (!dicNotAllowed.ContainsKey(siblingPage.Key))
                            {
                                utnVisible = siblingPage;
                                break;
                            }
                            siblingPage = siblingPage.GetSibling(NodePosition.Previous);
                        }
                    }

                    //suchen nach passendem Doc
                    if (utnVisible != null)
                        break;

                    //gleicher Ordner, aber die Doc davor
                    if (utn.Parent is DocumentNode)
                    {
                        // When the parent document's LightState is RED or GREEN, the parent itself
                        // becomes the result. Any other state leads on to the earlier documents.
                        DocumentNode dn = utn.Parent as DocumentNode;
                        if (dn.LightState == ThumbSLightState.RED
                            || dn.LightState == ThumbSLightState.GREEN)
                        {
                            utnVisible = utn.Parent;
                            break;
                        }
                        //vorherige Heftung suchen
                        UltraTreeNode documentSibling = utn.Parent.GetSibling(NodePosition.Previous);
                        // Earlier documents are walked backwards. A document without pages is
                        // returned only in state RED or GREEN. A document with pages yields its
                        // last page whose key is not in dicNotAllowed, searching from the end.
                        // Example: the previous document holds p1, p2 and p3, with p3 in
                        // dicNotAllowed, so the result is p2. The utn.Parent test in the loop
                        // condition does not change inside the loop.
                        while (documentSibling != null && utn.Parent is DocumentNode)
                        {
                            dn = documentSibling as DocumentNode;
                            if (!documentSibling.HasNodes)
                            {
                                if (dn.LightState == ThumbSLightState.RED
                                    || dn.LightState == ThumbSLightState.GREEN)
                                {
                                    utnVisible = documentSibling;
                                    break;
                                }
                            }
                            if (documentSibling.HasNodes)
                            {
                                for (int ii = documentSibling.Nodes.Count - 1; ii >= 0; ii--)
                                {
                                    if (!dicNotAllowed.ContainsKey(documentSibling.Nodes[ii].Key))
                                    {
                                        utnVisible = documentSibling.Nodes[ii];
                                        break;
                                    }
                                }
                                if (utnVisible != null)
                                    break;
                            }
                            documentSibling = documentSibling.GetSibling(NodePosition.Previous);
                        }
                    }
                    break;
                default:
                    break;
            }
            // A null result means no candidate was found, and SetActiveFromNode then uses its
            // fallback.
            return utnVisible;
        }

        /// <summary>
        /// Copies the Key property of each node value into a new array, in the dictionary's
        /// enumeration order; the dictionary's own string keys are not used. An empty dictionary
        /// gives an empty array.
        /// </summary>
        private static string[] GetStrKeyArrayFromDict(Dictionary<string, UltraTreeNode> dictTmp)
        {
            string[] arr = new string[dictTmp.Count];
            int di = 0;
            foreach (UltraTreeNode item in dictTmp.Values)
            {
                arr[di] = item.Key;
                di++;
            }

            return arr;
        }

        /// <summary>
        /// The Mult and single menu items of each kind make the same DeleteElementsFromSelected
        /// call with an explicit kind. Deletions started from these menu items never take the NONE
        /// inference path.
        /// </summary>
        private void tsmiDel_Folder_Mult_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Folder);
        }

        private void tsmiDel_Doc_Mult_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Document);
        }

        private void tsmiDel_Page_Mult_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Page);
        }

        private void tsmiDel_Folder_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Folder);
        }

        private void tsmiDel_Doc_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Document);
        }

        private void tsmiDel_Page_Click(object sender, EventArgs e)
        {
            DeleteElementsFromSelected(UAContainerType.Page);
        }

        /// <summary>
        /// Acts only on the active page. It searches m_dicSelectedPagesExtra, the full page
        /// selection rather than the unlocked one, for a node whose Key equals
        /// _StackManager.ActivePageUid. If found, ContextMenuAction is raised with that key and
        /// UAContainerType.Page, and other selected pages are ignored. Nothing happens when the
        /// active page is not selected or no handler is attached.
        /// </summary>
        private void tsmi_Entzerren_Click(object sender, EventArgs e)
        {
            if (m_dicSelectedPagesExtra.Count > 0)
            {
                string strActivePagePersistUId = string.Empty;
                foreach (UltraTreeNode item in m_dicSelectedPagesExtra.Values)
                {
                    if (_StackManager.ActivePageUid.Equals(item.Key))
                    {
                        strActivePagePersistUId = item.Key;
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(strActivePagePersistUId))
                {
                    // Pending window messages are processed only once a matching page was found,
                    // before any handler runs.
                    Application.DoEvents();
                    if (ContextMenuAction != null)
                    {
                        ContextMenuAction(sender, new Common.CContextMenuEventArgs(strActivePagePersistUId,
                                                                    UAContainerType.Page));
                    }
                }
            }
        }

        /// <summary>
        /// Deskews and saves pages for the given scope. It needs at least one selected node in
        /// ThmbTree and picks the page dictionary for the scope. It checks every entry and asks
        /// once for confirmation, and only then calls _stapel.DeskewPages with the collected page
        /// keys.
        /// </summary>
        private void SeitenAufrichtenUndSpeichern(UAContainerType nodeType)
        {
            if (this.ThmbTree.SelectedNodes.Count > 0)
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;

                Dictionary<string, UltraTreeNode> currentDict = null;
                // Stack, Folder and Document scopes build a dictionary of visible pages through
                // the GetDictVisibleULPages helpers. The Page scope uses
                // m_dicSelectedPagesExtraUnlocked itself, not a copy. Any other value leaves
                // currentDict null, and the loop below needs a dictionary.
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        currentDict = this.GetDictVisibleULPagesFromStack();
                        break;
                    case UAContainerType.Folder:
                        currentDict = this.GetDictVisibleULPagesFromFolderSelection();
                        break;
                    case UAContainerType.Document:
                        currentDict = this.GetDictVisibleULPagesFromULDocsSelection();
                        break;
                    case UAContainerType.Page:
                        currentDict = this.m_dicSelectedPagesExtraUnlocked;
                        break;
                    default:
                        break;
                }
                #region AnnoFileUId check before anything else
                bool annoFileFound = false;
		        List<string> lstPageUids = new List<string>();

                // A single entry that is not a PageNode, or a PageNode with a non-empty
                // AnnoFileUId, cancels the whole operation, so no page is deskewed in part.
                // Example: of five selected pages, one has an annotation file; sAnnoWarning is
                // shown and nothing changes.
                foreach (UltraTreeNode item in currentDict.Values)
                {
                    if ((item as PageNode) != null && string.IsNullOrEmpty((item as PageNode).AnnoFileUId))
                    {
                        lstPageUids.Add(item.Key);
                    }
                    else
                    {
                        annoFileFound = true;
                    }
                }

                if (annoFileFound)
                {
                    MessageBox.Show(sAnnoWarning, "Seiten aufrichten und speichern", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                #endregion

                string strMsg = "Achtung!\nDiese Operation kann nicht rückgängig gemacht werden.\n";
                strMsg += "\n\nFortfahren?";
                // No is the default button. Answering No restores the cursor and leaves the
                // selection and the pages as they were.
                if (MessageBox.Show(this, strMsg, "Aufrichten und speichern",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2)
                    == System.Windows.Forms.DialogResult.No)
                {
                    Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }

                // For the Page scope, currentDict is m_dicSelectedPagesExtraUnlocked, so this
                // Clear also empties the control's unlocked page selection. For the other scopes
                // it clears the dictionary built above.
                currentDict.Clear();
                currentDict = null;

                // The tree selection is cleared before deskewing, after the page keys were already
                // copied into lstPageUids.
                this.ThmbTree.SelectedNodes.Clear();

                if(lstPageUids.Count > 0)
                {
                    // DeskewPages runs between BeginUpdate and EndUpdate on _stapel. An empty
                    // dictionary gives an empty lstPageUids and skips all three calls.
                    _stapel.BeginUpdate();
                    _stapel.DeskewPages(lstPageUids.ToArray());
                    _stapel.EndUpdate();
                }
                

                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Each ErectAndSave menu item passes its scope to SeitenAufrichtenUndSpeichern. The Page
        /// variant works on the unlocked page selection.
        /// </summary>
        private void tsmiErectAndSaveAllPages_Stack_Click(object sender, EventArgs e)
        {
            SeitenAufrichtenUndSpeichern(UAContainerType.Stack);
        }

        private void tsmiErectAndSaveAllPages_Folder_Click(object sender, EventArgs e)
        {
            SeitenAufrichtenUndSpeichern(UAContainerType.Folder);
        }

        private void tsmiErectAndSaveAllPages_Doc_Click(object sender, EventArgs e)
        {
            SeitenAufrichtenUndSpeichern(UAContainerType.Document);
        }

        private void tsmiErectAndSaveAllPages_Page_Mult_Click(object sender, EventArgs e)
        {
            SeitenAufrichtenUndSpeichern(UAContainerType.Page);
        }

        /// <summary>
        /// The print, OCR and job menu items only forward their scope, Folder, Document or Page, to
        /// Print, DoOcr or JobSenden.
        /// </summary>
        private void tsmiPrint_Folder_Mult_Click(object sender, EventArgs e)
        {
            Print(UAContainerType.Folder);
        }

        private void tsmiPrint_Doc_Mult_Click(object sender, EventArgs e)
        {
            Print(UAContainerType.Document);
        }

        private void tsmiPrint_Page_Mult_Click(object sender, EventArgs e)
        {
            Print(UAContainerType.Page);
        }

        private void tsmiDoOCR_Folder_Mult_Click(object sender, EventArgs e)
        {
            DoOcr(UAContainerType.Folder);
        }

        private void tsmiDoOCR_Doc_Mult_Click(object sender, EventArgs e)
        {
            DoOcr(UAContainerType.Document);
        }

        private void tsmiDoOCR_Page_Mult_Click(object sender, EventArgs e)
        {
            DoOcr(UAContainerType.Page);
        }

        private void tsmiSendAsJob_Folder_Click(object sender, EventArgs e)
        {
            JobSenden(UAContainerType.Folder);
        }

        private void tsmiSendAsJob_Doc_Click(object sender, EventArgs e)
        {
            JobSenden(UAContainerType.Document);
        }

        private void tsmiSendAsJob_Page_Click(object sender, EventArgs e)
        {
            JobSenden(UAContainerType.Page);
        }
    }
}
