/*
 * Sets up the thumbnail tree's context menu and decides, while something is dragged over the tree,
 * whether a drop is allowed at the pointer. cmsTree_Opening finds the node under the last
 * mouse-down point and adjusts the selection. It stores that node in m_cmsTreeOpenningNode for the
 * menu item handlers, then enables or shows items by the node's container type. ThmbTree_DragEnter
 * marks external file drops in m_bDragOutside and clears the selection; ThmbTree_DragOver then
 * runs rejection checks in order, and DragLeave clears the highlight. The Is...Node helpers cast
 * nodes to IEventNode, so any tree node that does not implement it throws InvalidCastException.
 */
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using common_cs;
using Dralalio.Msg;
using UAManagement;
using UAManagement.Capture;
using Dralalio.Common;
using Dralalio.UACommonUD;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl
    {
        #region UAThmb Menüs

        /// <summary>
        /// Runs before the tree's context menu opens. It uses ptMouseDownOrig rather than the
        /// current cursor position, so the menu acts on the node where the mouse button went down.
        /// Setting e.Cancel suppresses the menu.
        /// </summary>
        private void cmsTree_Opening( object sender, System.ComponentModel.CancelEventArgs e )
        {
            
            // Knoten an der Stelle des Mausklicks ermitteln
            UltraTreeNode tn = ThmbTree.GetNodeFromPoint( this.ptMouseDownOrig );
            // Sollte aus irgendeinem Grund kein Knoten vorhanden sein, wird das Menü abgebrochen
            if ( tn == null )
            {
                // Without a node there is nothing for the menu items to act on, so the menu is not
                // shown at all.
                e.Cancel = true;
                return;
            }
            // Ansonsten wird der der Knoten in die Variable m_tnCmsTreeOpenningNode geschrieben, deren Wert
            // dann in der der Methode der Menüelemente verwendet wird um Operationen auf dem Knoten auszuführen
            this.m_cmsTreeOpenningNode = tn;

            // Es muss überprüft werden, ob bereits Knoten ausgewählt sind, ggf. muss dieser ausgewählt und somit "aktiv" sein
            if ( ThmbTree.SelectedNodes.Count == 0 )
            {
                // With an empty selection the clicked node becomes selected and active, so the
                // selection-based checks below always see at least one node.
                tn.Selected = true;
                ThmbTree.ActiveNode = tn;
                this.ThmbTree.Invalidate();
            }
            else if ( !tn.Selected )
            {
                // A right-click on an unselected node replaces the whole selection with that node.
                // A right-click inside an existing multi-selection keeps it, so menu actions can
                // apply to all selected nodes.
                ThmbTree.SelectedNodes.Clear();
                ThmbTree.ActiveNode = tn;
                tn.Selected = true;
                this.ThmbTree.Invalidate();
            }

            // The switch below only changes Visible for this item, never Enabled, so it stays
            // enabled for every node type and only its visibility varies.
            tsmi_DmsVorgangErstellen.Enabled = true;

            // sollte nun nur ein Knoten ausgewählt sein, wird das Editieren aktiviert
            if ( ThmbTree.SelectedNodes.Count == 1 )
                tsmi_Edit.Enabled = true;
            else
            {
                // The switch below overwrites tsmi_Edit for Stack (false) and for Folder, Document
                // and Page (true). This count-based value therefore only remains when the node
                // type matches none of those four cases.
                tsmi_Edit.Enabled = false;
            }

            // Sobald nur Seite/n ausgewählt sind, kann man diese Heften (=aus einem bestehenden Mappen-Dokument zusammenführen)
            if ( IsPageNodeSelected( ThmbTree.SelectedNodes, true ) )
            {
                // The true flag requires every selected node to be a page, not just one.
                // CheckHeftenAktivieren then decides from the page dictionary whether stapling
                // makes sense.
                if ( CheckHeftenAktivieren() == true )
                {
                    tsmi_StaplePages.Enabled = true;
                }
                else
                {
                    tsmi_StaplePages.Enabled = false;
                }
            }
            else
            {
                tsmi_StaplePages.Enabled = false;
            }

			//L - Aktivieren/Deaktivieren der jeweiligen Menupunkte Innerhalb der Knoten
			switch( ( (IEventNode)( tn ) ).EventNodeType )
            {
                // tsmi_LeerseitenEntfernen is not set in this case, so for a stack it keeps the
                // Visible and Enabled state left by the previous menu opening.
                case UAContainerType.Stack:
                    tsmi_AddMappe.Enabled = true;
                    tsmi_AddPage.Enabled = true;
                    tsmi_Archivieren.Enabled = false;
                    tsmi_DocStateEdit.Enabled = false;
                    tsmi_Analyse.Enabled = true;
                    tsmi_DmsVorgangErstellen.Visible = false;
                    tsmi_Delete.Enabled = false;
                    tsmi_Edit.Enabled = false;
                    tsmi_Drucken.Visible = true;
                    tsmi_Drucken.Enabled = true;
                    tsmi_EntzerrenSpeichern.Enabled = true;
                    tsmi_EntzerrenSpeichern.Visible = true;
                    tsmi_DrehenUndSpeichern.Enabled = false;
                    tsmi_DrehenUndSpeichern.Visible = false;
                    tsmi_DrehenRechtsUndSpeichern.Enabled = false;
                    tsmi_DrehenRechtsUndSpeichern.Visible = false;
                    tsmi_Entzerren.Enabled = false;
                    tsmi_Entzerren.Visible = false;
                    tsmi_BildSpeichern.Enabled = false;
                    tsmi_BildSpeichern.Visible = false;
                    tsmi_AktiveMappeAnalysieren.Enabled = false;
                    tsmi_AktiveMappeAnalysieren.Visible = false;
                    tsmi_JobSenden.Enabled = false;
                    tsmi_JobSenden.Visible = false;
                    tsmi_StandardWorkflow_Doc.Enabled = false;
                    tsmi_StandardWorkflow_Doc.Visible = false;
                    tsmi_KreditorWorkflow_Doc.Enabled = false;
                    tsmi_KreditorWorkflow_Doc.Visible = false;
                    // Setting a personal account is offered only on stacks of type FIXED_PK; for
                    // any other stack type the item is hidden as well as disabled.
                    if( _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.FIXED_PK )
                    {
                        tsmiSetPersonenkonto.Enabled	= true;
                        tsmiSetPersonenkonto.Visible	= true;
                    }
                    else
                    {
                        tsmiSetPersonenkonto.Enabled	= false;
                        tsmiSetPersonenkonto.Visible	= false;
                    }
                    break;
                // A folder can be archived, deleted, edited and sent as a job, but no new folder
                // can be created inside it.
                case UAContainerType.Folder:
                    tsmi_AddMappe.Enabled = false;
                    tsmi_AddPage.Enabled = true;
                    tsmi_Archivieren.Enabled = true;
                    tsmi_DocStateEdit.Enabled = false;
                    tsmi_Analyse.Enabled = true;
                    tsmi_DmsVorgangErstellen.Visible = true;
                    tsmi_Delete.Enabled = true;
                    tsmi_Edit.Enabled = true;
                    tsmi_LeerseitenEntfernen.Visible = true;
                    tsmi_LeerseitenEntfernen.Enabled = true;
                    tsmi_Drucken.Visible = true;
                    tsmi_Drucken.Enabled = true;
					tsmi_EntzerrenSpeichern.Enabled = false;
                    tsmi_EntzerrenSpeichern.Visible = false;
                    tsmi_DrehenUndSpeichern.Enabled = false;
                    tsmi_DrehenUndSpeichern.Visible = false;
                    tsmi_DrehenRechtsUndSpeichern.Enabled = false;
                    tsmi_DrehenRechtsUndSpeichern.Visible = false;
                    tsmi_Entzerren.Enabled = false;
                    tsmi_Entzerren.Visible = false;
                    tsmi_BildSpeichern.Enabled = false;
                    tsmi_BildSpeichern.Visible = false;
                    tsmi_AktiveMappeAnalysieren.Enabled = false;
                    tsmi_AktiveMappeAnalysieren.Visible = false;
                    tsmi_JobSenden.Enabled = true;
                    tsmi_JobSenden.Visible = true;
                    tsmi_StandardWorkflow_Doc.Enabled = false;
                    tsmi_StandardWorkflow_Doc.Visible = false;
                    tsmi_KreditorWorkflow_Doc.Enabled = false;
                    tsmi_KreditorWorkflow_Doc.Visible = false;
					break;
                // Documents are the only type that enables tsmi_DocStateEdit; Analyse is disabled
                // here, unlike for stacks and folders.
                case UAContainerType.Document:
                    tsmi_AddMappe.Enabled = false;
                    tsmi_AddPage.Enabled = true;
                    tsmi_Archivieren.Enabled = true;
                    tsmi_DocStateEdit.Enabled = true;
                    tsmi_Analyse.Enabled = false;
                    tsmi_DmsVorgangErstellen.Visible = true;
                    tsmi_Delete.Enabled = true;
                    tsmi_Edit.Enabled = true;
                    tsmi_LeerseitenEntfernen.Visible = true;
                    tsmi_LeerseitenEntfernen.Enabled = true;
                    tsmi_Drucken.Visible = true;
                    tsmi_Drucken.Enabled = true;
					tsmi_EntzerrenSpeichern.Enabled = false;
                    tsmi_EntzerrenSpeichern.Visible = false;
                    tsmi_DrehenUndSpeichern.Enabled = false;
                    tsmi_DrehenUndSpeichern.Visible = false;
                    tsmi_DrehenRechtsUndSpeichern.Enabled = false;
                    tsmi_DrehenRechtsUndSpeichern.Visible = false;
                    tsmi_Entzerren.Enabled = false;
                    tsmi_Entzerren.Visible = false;
                    tsmi_BildSpeichern.Enabled = false;
                    tsmi_BildSpeichern.Visible = false;
                    // m_cmsTreeOpenningNode is the clicked node tn. Analysing the active folder is
                    // offered only when this document's parent key equals the stack manager's
                    // ActiveFolderUid. The document node must have a parent, or Parent.Key throws.
                    if( m_cmsTreeOpenningNode.Parent.Key.Equals( this._StackManager.ActiveFolderUid ) )
                    {
                        tsmi_AktiveMappeAnalysieren.Enabled = true;
                        tsmi_AktiveMappeAnalysieren.Visible = true;
                    }
                    else
                    {
                        tsmi_AktiveMappeAnalysieren.Enabled = false;
                        tsmi_AktiveMappeAnalysieren.Visible = false;
                    }
                    tsmi_JobSenden.Enabled = true;
                    tsmi_JobSenden.Visible = true;
                    tsmi_StandardWorkflow_Doc.Enabled = false;
                    tsmi_StandardWorkflow_Doc.Visible = false;
                    tsmi_KreditorWorkflow_Doc.Enabled = false;
                    tsmi_KreditorWorkflow_Doc.Visible = false;
					break;


                // A page cannot receive new children, folders or pages, and cannot be archived on
                // its own.
                case UAContainerType.Page:
                    tsmi_AddMappe.Enabled = false;
                    tsmi_AddPage.Enabled = false;
                    tsmi_Archivieren.Enabled = false;
                    tsmi_DocStateEdit.Enabled = false;
                    tsmi_Analyse.Enabled = false;
                    tsmi_DmsVorgangErstellen.Visible = false;
                    tsmi_Delete.Enabled = true;
                    tsmi_Edit.Enabled = true;
                    tsmi_LeerseitenEntfernen.Visible = false;
                    tsmi_LeerseitenEntfernen.Enabled = false;
                    tsmi_Drucken.Visible = true;
                    tsmi_Drucken.Enabled = true;
					tsmi_EntzerrenSpeichern.Enabled = false;
                    tsmi_EntzerrenSpeichern.Visible = false;
                    tsmi_AktiveMappeAnalysieren.Enabled = false;
                    tsmi_AktiveMappeAnalysieren.Visible = false;

                    // Saving the image and straightening are shown only for the page whose key
                    // matches the stack manager's ActivePageUid; other pages hide both items.
                    if( ( (PageNode)tn ).Key.Equals( this._StackManager.ActivePageUid ) )	// Menü AKtiv wenn die aktuell selektierte Seite im Stapel index die aktiv in einem Menü ausgewählte is
                    {
                        tsmi_BildSpeichern.Enabled = true;
                        tsmi_BildSpeichern.Visible = true;
                        tsmi_Entzerren.Enabled = true;
                        tsmi_Entzerren.Visible = true;
                    }
                    else
                    {
                        tsmi_BildSpeichern.Enabled = false;
                        tsmi_BildSpeichern.Visible = false;
                        tsmi_Entzerren.Enabled = false;
                        tsmi_Entzerren.Visible = false;
                    }

                    // Rotate-and-save in either direction is offered for every page, active or
                    // not.
                    tsmi_DrehenUndSpeichern.Enabled = true;
                    tsmi_DrehenUndSpeichern.Visible = true;
                    tsmi_DrehenRechtsUndSpeichern.Enabled = true;
                    tsmi_DrehenRechtsUndSpeichern.Visible = true;
                    tsmi_JobSenden.Enabled = false;
                    tsmi_JobSenden.Visible = false;
					break;


                // For NONE no item is changed, so every item keeps the state set above or left by
                // the previous opening.
                case UAContainerType.NONE:
                    break;
            }


			// Unmappen ist nur Aktiv wenn ein Document das nicht leer ist ausgewählt ist
			if( m_dicSelectedFolderExtra.Count == 0 && m_dicSelectedDocumentsExtra.Count != 0 )
            {
                // This needs no folders and exactly one entry in m_dicSelectedDocumentsExtra. It
                // also requires the clicked node tn, not the dictionary entry, to have more than
                // one child. Example: a document with three pages enables unstapling, one with a
                // single page does not.
                if( ( m_dicSelectedDocumentsExtra.Count == 1 ) && ( tn.Nodes.Count > 1 ) )
                    tsmi_UnstapleDocs.Enabled = true;
                else
                    tsmi_UnstapleDocs.Enabled = false;
            }
            else
                tsmi_UnstapleDocs.Enabled = false;
        }

        #region Heften-Aktivierung

        /// <summary>
        /// Returns true when all pages in m_dicSelectedPagesExtra share one grandparent and do not
        /// make up every item of a single parent document. Each selected page needs a parent and a
        /// grandparent node, otherwise Parent.Key or Parent.Parent.Key throws. With an empty
        /// dictionary both loops are skipped and the result is true.
        /// </summary>
        private bool CheckHeftenAktivieren()
        {
            string sMappenID = string.Empty;

            // First pass: sMappenID ends up holding the common parent key if every page has the
            // same parent.
            foreach ( UltraTreeNode tn in this.m_dicSelectedPagesExtra.Values )
            {
                if ( string.IsNullOrEmpty( sMappenID ) )
                {
                    sMappenID = tn.Parent.Key;
                }
                else
                {
                    if ( !sMappenID.Equals( tn.Parent.Key ) )
                    {
                        // Resetting to empty marks pages with different parents; the full-document
                        // check below is then skipped, since no single document is meant.
                        sMappenID = "";
                        break;
                    }
                }
            }

            string sKarteiID = string.Empty;
            // Second pass: any page whose grandparent differs from the first page's grandparent
            // blocks stapling immediately.
            foreach( UltraTreeNode tn in this.m_dicSelectedPagesExtra.Values )
            {
                if( string.IsNullOrEmpty( sKarteiID ) )
                {
                    // The first page is compared with its own grandparent right below and always
                    // passes.
                    sKarteiID = tn.Parent.Parent.Key;
                }

                if ( !tn.Parent.Parent.Key.Equals( sKarteiID ) )
                {
                    return false;
                }
            }

            if( !string.IsNullOrEmpty( sMappenID ) )
            {
                CCapUDDocument doc = _StackManager.GetDocumentFromID( sMappenID );
                // Example: a document with four items and all four of its pages selected returns
                // false; three of the four selected returns true. The document is looked up by the
                // shared parent key from the first pass.
                if( doc != null && ( doc.ItemCollection.Count == m_dicSelectedPagesExtra.Count ) )
                {
                    // Wenn ausgewählt Pages alle Pages der Mappe sind, dann Mappe komlett heften, d.h. aktion blockieren.
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region other Methoden

        /// <summary>
        /// Looks for a node near node that is not selected. It first walks forward with
        /// NextVisibleNode, then restarts from the original node and walks backward with
        /// PrevVisibleNode. An unselected start node is returned unchanged. The result is null when
        /// both walks run out.
        /// </summary>
        private UltraTreeNode FindNextNode( UltraTreeNode node )
        {
            UltraTreeNode tnTmp	= node;
            while ( this.ThmbTree.SelectedNodes.Contains( node ) )
            {
                // The forward walk only advances while the current selected node reports
                // HasVisibleNodes. A selected node without it ends the forward walk with null, and
                // the backward walk from the start node follows.
                if ( node.HasVisibleNodes )
                {
                    node = node.NextVisibleNode;
                }
                else
                {
                    node = null;
                }
            }

            if ( node == null )
            {
                // tnTmp keeps the start node so the backward search begins from where the forward
                // search started, not from where it stopped.
                node = tnTmp;
                while ( this.ThmbTree.SelectedNodes.Contains( node ) )
                {
                    if ( node.PrevVisibleNode != null )
                    {
                        node = node.PrevVisibleNode;
                    }
                    else
                    {
                        node = null;
                    }
                }
            }

            if ( node == null )
            {
                return null;
            }
            return node;
        }
        #endregion

        #region ThmbTree Drag & Drop
        // Drag over UltraTree2 control
        private void ThmbTree_DragOver( object sender, System.Windows.Forms.DragEventArgs e )
        {
            // Reached on every mouse move during a drag over the tree. Each rejecting check sets
            // Effect to None and returns, and many also clear the drop highlight, so the first
            // matching rule wins and the order of checks matters. If the source allows no effect
            // at all, the handler returns without changing e.Effect.
            if( e.AllowedEffect == DragDropEffects.None )
                return;

            // m_bDragOutside is set by ThmbTree_DragEnter for file drops. Such drags stop here
            // when DragOutsideAllowed rejects the files for the current module.
            if( m_bDragOutside && !DragOutsideAllowed( e ) )
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Get the drop location node
            UltraTreeNode tnDD;
            // DragEventArgs carries screen coordinates. GetNodeFromPoint and all Bounds
            // comparisons below need client coordinates.
            Point pt = ThmbTree.PointToClient( new Point( e.X, e.Y ) );
            tnDD = ThmbTree.GetNodeFromPoint( pt );
            // The tree's current selection stands for what is being dragged. For external file
            // drops DragEnter cleared the selection, so the Is...NodeSelected checks below are
            // false for them.
            SelectedNodesCollection oDDNodeSelection = ThmbTree.SelectedNodes;

            //Prevent dropping on nothing
            if( tnDD == null )
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // bei nur-lesen keine DragDrop-Aktionen
            if( m_dicSelectedDocsExtraReadOnly.Count > 0 )
            {
                // If any read-only document is in the selection, nothing can be dropped anywhere
                // in the tree.
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // On an XR stack node, only file lists whose extensions all pass
            // CanAddDragDropItemsToXRStack are accepted. A drag without file data passes that
            // check, because the list comes back null and is treated as empty.
            if( IsStapelNode( tnDD ) && _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR )
            {
                if( !CanAddDragDropItemsToXRStack( e ) )
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                // These flags are set on the stack while merely hovering over it, before any drop
                // happens, and the shown code does not reset them.
                _stapel.AutoOCR		= true;
                _stapel.AutoAnalyse = true;
            }

            if( IsStapelNode( tnDD ) )
            {

                // Only the middle band of the stack row is a valid target. Example with Top 100,
                // Bottom 120 and m_iRandSensit 4: Y from 104 to 115 passes, while 100 to 103 and
                // 116 to 119 are rejected.
                if( pt.Y < tnDD.Bounds.Top + m_iRandSensit || pt.Y > tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }

                // Documents and pages cannot be dropped onto the stack itself. Folders, and
                // external files whose selection is empty, can continue.
                if( IsDocumentNodeSelected( oDDNodeSelection ) || IsPageNodeSelected( oDDNodeSelection ) )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsPageNode( tnDD ) && tnDD.Parent != null && tnDD.Parent is DocumentNode ) // Seite selbst liegt in ein Dokument
            {
                // A page inside a locked, read-only or ThumbDocFix document cannot be a drop
                // target, whatever is being dragged.
                if( ( (DocumentNode)tnDD.Parent ).LockedStat == (int)EditingState.LOCKED || ( (DocumentNode)tnDD.Parent ).ReadOnly || ( (DocumentNode)tnDD.Parent ).ThumbDocFix )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsDokumentNode( tnDD ) && IsPageNodeSelected( oDDNodeSelection ) ) // keine Seite auf einem Firmenpostdokument draggen.
            {
                // Pages cannot be dropped onto a document whose RG_Art is Printout; the document
                // is looked up by the target node's key.
                CCapUDDocument doc = _StackManager.GetDocumentFromID( tnDD.Key );
                if( doc != null && doc.RG_Art == DocContainerArt.Printout )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsPageNode( tnDD ) && m_bDragOutside ) //Over Page
            {
                // This band reaches m_iRandSensit pixels beyond the node on both sides. With
                // m_iRandSensit of at least 1, every point inside the page's bounds is rejected,
                // so external files never land on a page.
                if( pt.Y > tnDD.Bounds.Top - m_iRandSensit )
                {
                    if( pt.Y < tnDD.Bounds.Bottom + m_iRandSensit - 1 )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }
            if( IsPageNode( tnDD ) && IsPageNodeSelected( oDDNodeSelection ) ) //Over Page
            {
                // Page onto page: the middle band is rejected and the edges are accepted. Example
                // with Top 100, Bottom 120 and m_iRandSensit 4: Y 104 to 115 is refused, and 100
                // to 103 or 116 to 119 is allowed, the inverse of the stack band.
                if( pt.Y > tnDD.Bounds.Top + m_iRandSensit - 1 )
                {
                    if( pt.Y < tnDD.Bounds.Bottom - m_iRandSensit )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }

            if( IsPageNode( tnDD ) && IsDocumentNodeSelected( oDDNodeSelection ) ) //Document auf Page ablegen
            {
                // Like the external-file case, this band covers the whole page row, so a dragged
                // document can never be dropped onto a page.
                if( pt.Y > tnDD.Bounds.Top - m_iRandSensit )
                {
                    if( pt.Y < tnDD.Bounds.Bottom + m_iRandSensit - 1 )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }

            if( IsPageNode( tnDD ) && IsMappenNodeSelected( oDDNodeSelection ) ) //Mappe auf Page ablegen
            {
                // The upper limit here is Bottom + m_iRandSensit without the -1, which still
                // covers the whole row, so folders never drop onto pages either.
                if( pt.Y > tnDD.Bounds.Top - m_iRandSensit )
                {
                    if( pt.Y < tnDD.Bounds.Bottom + m_iRandSensit )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }

            // kein Drag & Drop "über" einem Document bzw. ein Document auf ein anderes hinab ablegen
            if( IsDokumentNode( tnDD ) && _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR )
            {
                // In XR stacks document nodes accept nothing, and the highlight is left unchanged
                // here.
                e.Effect = DragDropEffects.None;
                return;
            }
            // A document being dragged onto another document is refused only when the target is
            // both locked and read-only.
            if( IsDokumentNode( tnDD ) && tnDD is DocumentNode && IsDocumentNodeSelected( oDDNodeSelection ) && ( (DocumentNode)tnDD ).LockedStat == (int)EditingState.LOCKED && ( (DocumentNode)tnDD ).ReadOnly )
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // Anything other than documents, such as pages, folders or external files, is refused
            // by a locked target document.
            if( IsDokumentNode( tnDD ) && tnDD is DocumentNode && !IsDocumentNodeSelected( oDDNodeSelection ) && ( (DocumentNode)tnDD ).LockedStat == (int)EditingState.LOCKED )
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // ThumbDocFix on the target document refuses the same kinds of drags as the lock
            // above.
            if( IsDokumentNode( tnDD ) && tnDD is DocumentNode && !IsDocumentNodeSelected( oDDNodeSelection ) && ( (DocumentNode)tnDD ).ThumbDocFix )
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            if( IsDokumentNode( tnDD ) && m_bDragOutside ) //Over Document
            {
                // External files land on a document only in its middle band, the same band as for
                // the stack node.
                if( pt.Y < tnDD.Bounds.Top + m_iRandSensit || pt.Y > tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsDokumentNode( tnDD ) && IsDocumentNodeSelected( oDDNodeSelection ) ) //Over Document
            {
                // Document onto document: the middle band is refused and only the edges remain.
                // This matches the page-onto-page rule for reordering.
                if( pt.Y > tnDD.Bounds.Top + m_iRandSensit - 1 )
                {
                    if( pt.Y < tnDD.Bounds.Bottom - m_iRandSensit )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }

            if( IsDokumentNode( tnDD ) && IsPageNodeSelected( oDDNodeSelection ) ) //Page auf Document ablegen
            {
                // Page onto document: only the middle band is accepted, which inserts into the
                // document rather than next to it.
                if( pt.Y < tnDD.Bounds.Top + m_iRandSensit || pt.Y > tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsDokumentNode( tnDD ) && IsMappenNodeSelected( oDDNodeSelection ) ) //Mappe auf Document ablegen
            {
                // tnDD.Parent must implement IEventNode. For a document directly under the stack,
                // only the inner band is refused, so a folder can be placed at its edges. Inside a
                // folder the whole row plus margins is refused.
                if( ( (IEventNode)tnDD.Parent ).EventNodeType == UAContainerType.Stack ) // Dokument liegt direkt im Stapel
                {
                    if( pt.Y > tnDD.Bounds.Top + m_iRandSensit )
                    {
                        if( pt.Y < tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                        {
                            e.Effect = DragDropEffects.None;
                            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                            return;
                        }
                    }
                }
                else
                {
                    if( pt.Y > tnDD.Bounds.Top - m_iRandSensit )
                    {
                        if( pt.Y < tnDD.Bounds.Bottom + m_iRandSensit )
                        {
                            e.Effect = DragDropEffects.None;
                            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                            return;
                        }
                    }
                }
            }

            // kein Drag & Drop "über" einer Mappe und
            // keine Mappe/Dokument auf eine andere Mappe hinabzulegen.
            if( IsMappenNode( tnDD ) && _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR )
            {
                // In XR stacks folder nodes accept nothing, and the highlight is left unchanged
                // here.
                e.Effect = DragDropEffects.None;
                return;
            }
            if( IsMappenNode( tnDD ) && m_bDragOutside ) //Über Mappe
            {
                // External files land on a folder only in its middle band.
                if( pt.Y < tnDD.Bounds.Top + m_iRandSensit || pt.Y > tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsMappenNode( tnDD ) && IsMappenNodeSelected( oDDNodeSelection ) ) //Mappe auf Mappe ablegen
            {
                // Folder onto folder: the middle band is refused and the edges stay valid.
                if( pt.Y > tnDD.Bounds.Top + m_iRandSensit - 1 )
                {
                    if( pt.Y < tnDD.Bounds.Bottom - m_iRandSensit )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }
            // The target is cast to FolderNode. Invoicing and Contract folders refuse their middle
            // band for any dragged content, external files included.
            if( IsMappenNode( tnDD ) && ( ( (FolderNode)tnDD ).FolderType == FolderTypes.Invoicing || ( (FolderNode)tnDD ).FolderType == FolderTypes.Contract ) )
            {
				if( pt.Y > tnDD.Bounds.Top + m_iRandSensit - 1 )
				{
					if( pt.Y < tnDD.Bounds.Bottom - m_iRandSensit )
					{
						e.Effect = DragDropEffects.None;
						UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
						return;
					}
				}
            }
            

            if( IsMappenNode( tnDD ) && IsDocumentNodeSelected( oDDNodeSelection ) ) //Mappe Document
            {
                // Document onto folder: only the middle band is accepted.
                if( pt.Y < tnDD.Bounds.Top + m_iRandSensit || pt.Y > tnDD.Bounds.Bottom - m_iRandSensit - 1 )
                {
                    e.Effect = DragDropEffects.None;
                    UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                    return;
                }
            }

            if( IsMappenNode( tnDD ) && IsPageNodeSelected( oDDNodeSelection ) ) //Page auf Mappe ablegen
            {
                // The band extends past the row on both sides, so pages can never be dropped onto
                // a folder node.
                if( pt.Y > tnDD.Bounds.Top - m_iRandSensit )
                {
                    if( pt.Y < tnDD.Bounds.Bottom + m_iRandSensit )
                    {
                        e.Effect = DragDropEffects.None;
                        UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                        return;
                    }
                }
            }

            if( IsAnyParentSelected( tnDD ) )
            {
                e.Effect = DragDropEffects.None;
                UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
                return;
            }

            // Reached only when no rule above rejected the drop. The highlight is placed using the
            // pointer position, and the effect is always Move, even for external files.
            UltraTree_DropHightLight_DrawFilter.SetDropHighlightNode( tnDD, pt );
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Called from ThmbTree_DragOver only for XR stacks. Returns false as soon as one file's
        /// extension fails the pattern. Missing file data yields true.
        /// </summary>
        private bool CanAddDragDropItemsToXRStack( DragEventArgs e )
        {
            //L Bei einem XML-Stapel dürfen per DragDrop nur XML-Dateien hinzugefügt werden.
            string[] arr        = (string[])e.Data.GetData( DataFormats.FileDrop );
            string regexPattern = "";

            if( _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR )
            {
                // The pattern is anchored only at the start and matched ignoring case. ".xml" and
                // ".XML" pass, and so does any extension beginning with ".xml".
                regexPattern = @"^\.(xml)";
            }
            foreach( var file in arr ?? new string[0] )
            {
                var sExtension = System.IO.Path.GetExtension( file );
                var matchRes = System.Text.RegularExpressions.Regex.Match( sExtension, regexPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase );

                if( !matchRes.Success )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Answers only from the count of m_dicSelectedDocsExtraReadOnly, the same check
        /// ThmbTree_DragOver makes inline.
        /// </summary>
        bool IsDocumentReadOnlySelected( SelectedNodesCollection nodesSelection )
        {
            if ( m_dicSelectedDocsExtraReadOnly.Count > 0 )
                return true;
            else return false;
        }

        /// <summary>
        /// Classifies by EventNodeType after casting to IEventNode. IsDokumentNode, IsMappenNode
        /// and IsPageNode work the same way for Document, Folder and Page.
        /// </summary>
        bool IsStapelNode ( UltraTreeNode Node)
        {
            if( ( (IEventNode)Node ).EventNodeType == UAContainerType.Stack )
                return true;
            else return false;
        }

        bool IsDocumentNodeSelected( SelectedNodesCollection nodesSelection )
        {
            return IsDocumentNodeSelected( nodesSelection, false );
        }
        /// <summary>
        /// With OnlyFlag false, returns true if any selected node is a document. With true, returns
        /// true only if all are, and an empty selection returns true. Example: a selection of one
        /// page and one document gives true for false and false for true.
        /// </summary>
        bool IsDocumentNodeSelected( SelectedNodesCollection nodesSelection, bool OnlyFlag )
        {
            if ( OnlyFlag == false )
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( IsDokumentNode ( utNode ))
                        return true;
                }
            }
            else
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( !IsDokumentNode ( utNode))
                        return false;
                }
                return true;
            }
            return false;
        }

        bool IsDokumentNode ( UltraTreeNode Node)
        {
            if( ( (IEventNode)Node ).EventNodeType == UAContainerType.Document )
                return true;
            else return false;
        }

        bool IsMappenNodeSelected( SelectedNodesCollection nodesSelection )
        {
            return IsMappenNodeSelected( nodesSelection, false );
        }
        /// <summary>
        /// Same any/all logic as IsDocumentNodeSelected, applied to folder nodes.
        /// </summary>
        bool IsMappenNodeSelected( SelectedNodesCollection nodesSelection, bool OnlyFlag )
        {
            if ( OnlyFlag == false )
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( IsMappenNode ( utNode ))
                        return true;
                }
            }
            else
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( !IsMappenNode ( utNode))
                        return false;
                }

                return true;
            }

            return false;
        }

        bool IsMappenNode ( UltraTreeNode Node)
        {
            if( ( (IEventNode)Node ).EventNodeType == UAContainerType.Folder )
                return true;
            else return false;
        }

        bool IsPageNodeSelected( SelectedNodesCollection nodesSelection )
        {
            return IsPageNodeSelected( nodesSelection, false );
        }
        /// <summary>
        /// Same any/all logic for pages. cmsTree_Opening uses the all form to require a pages-only
        /// selection before stapling.
        /// </summary>
        bool IsPageNodeSelected( SelectedNodesCollection nodesSelection, bool OnlyFlag )
        {
            if ( OnlyFlag == false )
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( IsPageNode ( utNode ))
                        return true;
                }
            }
            else
            {
                foreach ( UltraTreeNode utNode in nodesSelection )
                {
                    if ( !IsPageNode ( utNode ))
                        return false;
                }
                return true;
            }
            return false;
        }

        bool IsPageNode ( UltraTreeNode Node)
        {
            if( ( (IEventNode)Node ).EventNodeType == UAContainerType.Page )
                return true;
            else return false;
        }

        /// <summary>
        /// Called when the drag leaves the tree: removes any drop highlight and allows the radial
        /// menu again, which DragEnter turned off.
        /// </summary>
        private void ThmbTree_DragLeave( object sender, System.EventArgs e )
        {
            UltraTree_DropHightLight_DrawFilter.ClearDropHighlight();
            _bShowRadialMenu = true;
        }

        private void ThmbTree_DragEnter( object sender, DragEventArgs e )
        {
            _bShowRadialMenu = false;
            // Reset on every enter, so a previous external drag does not carry over into an
            // internal one.
            m_bDragOutside = false;

            if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                m_bDragOutside = true;
                // Clearing the selection keeps the selection-based drop rules in DragOver from
                // treating the tree selection as the dragged content.
                ThmbTree.SelectedNodes.Clear();
            }

            // Forces a repaint so the cleared selection shows immediately.
            this.ThmbTree.Invalidate();
        }

        /// <summary>
        /// Returns true for any drag without file data and for the Client module. In the Capture
        /// module every file's extension must match the pattern. Other modules accept any files.
        /// </summary>
        private bool DragOutsideAllowed( DragEventArgs e )
        {
            if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                if( base.Modul == UniarchModul.Client )
                {
                    return true;
                }

                if( base.Modul == UniarchModul.Capture )
                {
                    var arr = (string[])e.Data.GetData( DataFormats.FileDrop );
                    // Beim DragUndDropRansaktion dürfen Nur Bild Datein Zugelasseden werden.
                    string regexPattern = @"^\.(tif)|(tiff)|(pdf)|(dwtiff)";
                    // XML könnnen ausserhalb des Sortierplatzes nicht per D&D hinzugefügt werden.
                    if( _stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR || !( (BaseModulContext)base.Context ).UserContext.Data.XRechnungInSeperateStack )
                    {
                        // XML is added when the stack itself is XR, or when the user setting
                        // XRechnungInSeperateStack is off. base.Context must be a BaseModulContext
                        // or the cast throws.
                        regexPattern += @"|(xml)";
                    }
                    // GetDataPresent above confirmed FileDrop data, so the list is iterated
                    // without the null fallback used in CanAddDragDropItemsToXRStack.
                    foreach( var file in arr )
                    {
                        var sExtension  = System.IO.Path.GetExtension( file );
                        var matchRes    = System.Text.RegularExpressions.Regex.Match( sExtension, regexPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase );
                        if( !matchRes.Success )
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }
        #endregion


    }
        #endregion
}
