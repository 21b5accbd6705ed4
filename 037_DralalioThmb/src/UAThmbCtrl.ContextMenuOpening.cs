/*
 * Chooses which context menu the thumbnail tree shows for the current selection, then enables,
 * disables, shows or hides that menu's items each time it or one of its submenus opens.
 * SetContextMenuStrip picks a menu from the selection count and node kind and stores the single
 * opened node in m_cmsTreeOpenningNode, which the opening handlers read later. The handlers also
 * read the shared selection dictionaries, the lock flags and the filter menu state. The
 * single-document menu saves its item visibility when it opens and restores it when it closes.
 * Helper methods gather folder, document and page nodes from the stack or the selection into
 * dictionaries keyed by node key.
 */
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinRadialMenu;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Dralalio;
using Dralalio.Common;
using Dralalio.DB;
using Dralalio.UACommon;
using Dralalio.UACommon.Cli;
using Dralalio.UACommon.Workflow;
using Dralalio.UACommonUD;
using DralaLio.UAFax.Fax;
using DralaLio.UAFax.Fax.EInvoices.Settings;
using Dralalio.UAFile;
using Dralalio.UAJobServe;
using Dralalio.UAMail;
using Dralalio.UAMape;
using Dralalio.UAMape.Metaserver;
using Dralalio.UAOCR.PDF;
using Dralalio.UAOCR.PDF.AIState;
using Dralalio.UAOCR.QA;
using Dralalio.UAScan;

namespace Dralalio.Thmb
{
	public partial class UAThmbCtrl : common_cs.UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
	{
		/// <summary>
		/// Assigns the tree's ContextMenuStrip from the selection and sets m_cmsTreeOpenningNode,
		/// so it must run before a menu opens for the Opening handlers to see the matching node.
		/// </summary>
		private void SetContextMenuStrip()
		{
			// With nothing selected there is no menu and no opened node.
			if (this.ThmbTree.SelectedNodes.Count == 0)
			{
				this.ThmbTree.ContextMenuStrip = null;
				this.m_cmsTreeOpenningNode = null;
				return;
			}
			// A multiple selection uses one shared menu whose Folders, Documents and Pages
			// submenus are enabled only when that kind of node is among the selection
			// dictionaries; no single opened node is kept.
			if (this.ThmbTree.SelectedNodes.Count > 1)
			{
				this.ThmbTree.ContextMenuStrip = this.cmsMultiSelect;
				this.m_cmsTreeOpenningNode = null;
				// Folder actions are also blocked while the job work folder is part of the
				// selection.
				if (this.m_dicSelectedFolderExtra.Count == 0 || this.m_bJobWorkFolderSelected)
				{
					this.tsmiFoulders.Enabled = false;
				}
				else
				{
					this.tsmiFoulders.Enabled = true;
				}
				if (this.m_dicSelectedDocumentsExtra.Count == 0)
				{
					this.tsmiDocuments.Enabled = false;
				}
				else
				{
					this.tsmiDocuments.Enabled = true;
				}
				if (this.m_dicSelectedPagesExtra.Count == 0)
				{
					this.tsmiPages.Enabled = false;
					return;
				}
				this.tsmiPages.Enabled = true;
				return;
			}
			else
			{
				// A single selection records its node, then tests stack, folder, document and page
				// in that order; a node of any other kind keeps the node but leaves the tree's
				// current menu unchanged.
				if (this.ThmbTree.SelectedNodes.Count == 1)
				{
					this.m_cmsTreeOpenningNode = this.ThmbTree.SelectedNodes[0];
					if (IsStapelNode(this.ThmbTree.SelectedNodes[0]))
					{
						this.ThmbTree.ContextMenuStrip = this.cmsStack;
						return;
					}
					else
					{
						if (IsMappenNode(this.ThmbTree.SelectedNodes[0]))
						{
							// An Eingangsmappe folder gets no menu at all, a RedepotAssistant
							// folder gets the read-only folder menu, and every other folder gets
							// the full folder menu.
							if ((this.ThmbTree.SelectedNodes[0] as FolderNode).FolderType == UAManagement.FolderTypes.Eingangsmappe)
							{
								this.ThmbTree.ContextMenuStrip = null;
								this.m_cmsTreeOpenningNode = null;
								return;
							}
							if ((this.ThmbTree.SelectedNodes[0] as FolderNode).FolderType == UAManagement.FolderTypes.RedepotAssistant)
							{
								this.ThmbTree.ContextMenuStrip = this.cmsFolderAloneReadOnly;
								return;
							}
							this.ThmbTree.ContextMenuStrip = this.cmsFolderAlone;

							return;
						}
						else
						{
							if (IsDokumentNode(this.ThmbTree.SelectedNodes[0]))
							{
								this.ThmbTree.ContextMenuStrip = this.cmsDocumentAlone;
								return;
							}
							if (IsPageNode(this.ThmbTree.SelectedNodes[0]))
							{
								this.ThmbTree.ContextMenuStrip = this.cmsPageAlone;
								return;
							}
						}
					}
				}
				return;
			}
		}

		/// <summary>
		/// Turns the stack's bulk actions off while a filter is active and some folder in the stack
		/// holds filtered documents, and turns them back on otherwise.
		/// </summary>
		private void cmsStack_Opening(object sender, CancelEventArgs e)
		{
			// The filter is active whenever the no-filter item is unchecked; thanks to
			// short-circuit evaluation the tree is walked only in that case.
			if (!this.tsmi_FilterNoFilter.Checked && this.StackHasFilteredDoc())
			{
				this.tsmiDel_Stack.Enabled = false;
				this.tsmiToAnalyze_Stack.Enabled = false;
				this.tsmiDataExtraction_Stack.Enabled = false;
				this.tsmiDocsDel_Stack.Enabled = false;
				this.tsmiToAnalyze_Stack.Enabled = false;
				this.tsmiExportAs_Stack.Enabled = false;
				this.tsmiPrint_Stack.Enabled = false;
				this.tsmiSendAs_Stack.Enabled = false;
				this.tsmiSetArchive_Stack.Enabled = false;
				return;
			}
			this.tsmiDel_Stack.Enabled = true;
			this.tsmiToAnalyze_Stack.Enabled = true;
			this.tsmiDataExtraction_Stack.Enabled = true;
			this.tsmiDocsDel_Stack.Enabled = true;
			this.tsmiToAnalyze_Stack.Enabled = true;
			this.tsmiExportAs_Stack.Enabled = true;
			this.tsmiPrint_Stack.Enabled = true;
			this.tsmiSendAs_Stack.Enabled = true;
			this.tsmiSetArchive_Stack.Enabled = true;
		}

		/// <summary>
		/// Applies the same filter rule as the stack menu, but checks only the selected folders.
		/// </summary>
		private void cmsFolderAlone_Opening(object sender, CancelEventArgs e)
		{
			if (!this.tsmi_FilterNoFilter.Checked && this.FoldSelectionHasFiltered())
			{
				this.tsmiDel_Folder.Enabled = false;
				this.tsmiToAnalyze_Folder.Enabled = false;
				this.tsmiToAnalyseJobSrv_Folder.Enabled = false;
				this.tsmiDataExtraction_Folder.Enabled = false;
				this.tsmiDocsDel_Folder.Enabled = false;
				this.tsmiExportAs_Folder.Enabled = false;
				this.tsmiPrint_Folder.Enabled = false;
				this.tsmiSendAs_Folder.Enabled = false;
			}
			else
			{
				this.tsmiDel_Folder.Enabled = true;
				this.tsmiToAnalyze_Folder.Enabled = true;
				this.tsmiToAnalyseJobSrv_Folder.Enabled = true;
				this.tsmiDataExtraction_Folder.Enabled = true;
				this.tsmiDocsDel_Folder.Enabled = true;
				this.tsmiExportAs_Folder.Enabled = true;
				this.tsmiPrint_Folder.Enabled = true;
				this.tsmiSendAs_Folder.Enabled = true;
			}
			// The reset-error item follows the first selected folder's HasError only when exactly
			// one folder is selected; with any other count its visibility stays as it was.
			if (this.m_dicSelectedFolderExtra.Count == 1)
			{
				FolderNode firstFolderFromSelectedFolders = this.GetFirstFolderFromSelectedFolders();
				this.tsmiResetError_Folder.Visible = firstFolderFromSelectedFolders.HasError;
			}
		}

		/// <summary>
		/// Records the visibility of every menu item, submenus included, keyed by item name, so
		/// RestoreVisibleStates can undo changes made while the menu is open; separators and other
		/// non-menu items are skipped.
		/// </summary>
		public static Dictionary<string, bool> SaveVisibleStates(ContextMenuStrip menu)
		{
			Dictionary<string, bool> dictionary = new Dictionary<string, bool>();
			foreach (System.Windows.Forms.ToolStripItem toolStripItem in menu.Items)
			{
				System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
				if (toolStripMenuItem != null)
				{
					UAThmbCtrl.SaveItemVisibleState(toolStripMenuItem, dictionary);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Sets each menu item, at any depth, back to the visibility stored under its name.
		/// </summary>
		public static void RestoreVisibleStates(ContextMenuStrip menu, Dictionary<string, bool> visibleStates)
		{
			foreach (System.Windows.Forms.ToolStripItem toolStripItem in menu.Items)
			{
				System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
				if (toolStripMenuItem != null)
				{
					UAThmbCtrl.RestoreItemVisibleState(toolStripMenuItem, visibleStates);
				}
			}
		}

		/// <summary>
		/// Items whose name is absent from the dictionary keep their current visibility; the
		/// recursion covers all nested drop-down items.
		/// </summary>
		private static void RestoreItemVisibleState(System.Windows.Forms.ToolStripMenuItem item, Dictionary<string, bool> visibleStates)
		{
			if (visibleStates.ContainsKey(item.Name))
			{
				item.Visible = visibleStates[item.Name];
			}
			foreach (System.Windows.Forms.ToolStripItem toolStripItem in item.DropDownItems)
			{
				System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
				if (toolStripMenuItem != null)
				{
					UAThmbCtrl.RestoreItemVisibleState(toolStripMenuItem, visibleStates);
				}
			}
		}

		/// <summary>
		/// Items that share a name overwrite each other, so the last one visited wins.
		/// </summary>
		private static void SaveItemVisibleState(System.Windows.Forms.ToolStripMenuItem item, Dictionary<string, bool> visibleStates)
		{
			// Available holds the item's own visibility setting, whereas reading Visible returns
			// false whenever the owning menu is not being shown.
			visibleStates[item.Name] = item.Available;
			foreach (System.Windows.Forms.ToolStripItem toolStripItem in item.DropDownItems)
			{
				System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
				if (toolStripMenuItem != null)
				{
					UAThmbCtrl.SaveItemVisibleState(toolStripMenuItem, visibleStates);
				}
			}
		}

		/// <summary>
		/// Undoes any visibility changes made in cmsDocumentAlone_Opening; the saved states are
		/// null until the menu has opened once.
		/// </summary>
		private void cmsDocumentAlone_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (this._dicVisbelStatecmsDocumentAlone != null)
			{
				UAThmbCtrl.RestoreVisibleStates(this.cmsDocumentAlone, this._dicVisbelStatecmsDocumentAlone);
			}
		}

		/// <summary>
		/// Returns true only when a ZUGFeRD index loads for the chosen document and its info
		/// carries non-empty XML data; zfIdx is set whenever the index object is created, even if
		/// loading fails.
		/// </summary>
		private bool HasSavedZUGFeRDIndexXml(out ZUGPFeRDIndex zfIdx)
		{
			zfIdx = null;
			bool hasXMLData = false;

			string strDocID = "";

			// For a single fixed document outside the SYSTEM (export) stack, the ID comes
			// from the fixed selection. In every other case it comes from the first selected tree
			// node, so at least one node must be selected.
			if (_stapel.StackType != UAManagement.Capture.Stapel.StackTypes.SYSTEM && m_dicSelectedDocsExtraFixed.Count == 1)
			{
				strDocID = this.m_dicSelectedDocsExtraFixed.First().Key;
			}
			else
			{
				strDocID = this.ThmbTree.SelectedNodes[0].Key;
			}			
			
			// The index is built from the base system context and the document ID chosen above.
			zfIdx = new ZUGPFeRDIndex(base.Context.SystemContext.Data.GetBaseSystemContext(), strDocID);
			if (zfIdx.Load())
			{
				ZUGPFeRDIndexInfo zfInfo = zfIdx.GetInfoData();
				hasXMLData = (zfInfo != null && !string.IsNullOrEmpty(zfInfo.XMLData));
			}

			return hasXMLData;
		}
		/// <summary>
		/// Prepares the single-document menu: module-based visibility, the scan-client
		/// touch-and-hold path, the lock and read-only rules, the workflow items and the rules for
		/// fixed documents.
		/// </summary>
		private void cmsDocumentAlone_Opening(object sender, CancelEventArgs e)
		{
			// Taking the snapshot first lets the Closed handler undo every visibility change made
			// below, including the module-based ones.
			this._dicVisbelStatecmsDocumentAlone = UAThmbCtrl.SaveVisibleStates(this.cmsDocumentAlone);

			var canWFSrv = base.Context.SystemContext.Data.WFSrvAccessible;

			var buildwf = base.Context.SystemContext.Data.AlwaysShow_SendWF || base.Context.SystemContext.Data.Show_SendWF;

			// Marks the document as an e-invoice when the opened node is a document whose
			// container kind is ZUGFERD or XRECHNUNG; if the node or the stack document is
			// missing, the flag stays false.
			bool isZUFeRd = false;
			if (m_cmsTreeOpenningNode != null && m_cmsTreeOpenningNode is DocumentNode)
            {
                DocumentNode docNode = m_cmsTreeOpenningNode as DocumentNode;

				var doc = this._StackManager.GetDocumentFromID(docNode.Key);
				if (doc != null)
				{
					if (doc.RG_Art == UAManagement.Capture.DocContainerArt.ZUGFERD || doc.RG_Art == UAManagement.Capture.DocContainerArt.XRECHNUNG)
					{
						isZUFeRd = true;
					}
				}             
            }

			SetContextMenuStripVisibilityByModul_cmsDocumentAlone(base.Modul, isZUFeRd);

			// In scan-client mode the regular menu is cancelled and ReactTouchAndHold handles the
			// mouse-down point instead.
			if (base.Context.SystemContext.Data.ScanClientModusUD)
			{
				ReactTouchAndHold(ptMouseDownOrig, true);
				e.Cancel = true;
				return;
			}
			// Job server functions require that no read-only document is selected; the flag is
			// applied again after the enable and disable loops below because those loops would
			// overwrite it.
			bool flag = m_dicSelectedDocsExtraReadOnly.Count == 0;
			tsmiJobServerFunctions_Doc.Enabled = flag;
			// This only ever shows the insert item; the restore on close brings it back to its
			// earlier visibility.
			if (base.Context.SystemContext.Data.ServiceMode)
			{
				tsmiInserInToNewDocument_Doc.Visible = true;
			}
			// For a fully locked selection every top-level item is disabled first, and then only
			// the items allowed on locked documents are enabled again.
			if (m_bDocsSelectionAllLocked)
			{
				foreach (ToolStripItem item in cmsDocumentAlone.Items)
				{
					if (item is ToolStripMenuItem)
					{
						item.Enabled = false;
					}
				}
				tsmiDel_Doc.Enabled = true;
				tsmiEditState_Doc.Enabled = true;
				tsmiPrint_Doc.Enabled = true;
				tsmiSendAs_Doc.Enabled = true;
				tsmiExportAs_Doc.Enabled = true;
				tsmiDoArchive_Doc.Enabled = true;
				tsmiDoArchiveJobSrv_Doc.Enabled = true;
				tsmiJobServerFunctions_Doc.Enabled = flag;
				tsmiRefreshTree_Doc.Enabled = true;
				tsmiProperties_Doc.Enabled = true;
				tsmiSaveAs_Doc.Enabled = true;
				tsmiHistorie_Doc.Enabled = true;
				tsmiWorkflowServer_Doc.Enabled = true;
				// The standard workflow item is hidden when the UD or UC module has no matching
				// standard workflow, or when the workflow server is unreachable or sending
				// workflows is not shown.
				if ((base.Context.Modul == common_cs.UniarchModul.UVStapelVerw_UD && base.Context.SystemContext.Data.StdWorkflowUD == null) || (base.Context.Modul == common_cs.UniarchModul.UVStapelVerw_UC && base.Context.SystemContext.Data.StdWorkflowUC == null) || !(canWFSrv && buildwf))
				{
					this.tsmi_StandardWorkflow_Doc.Enabled = false;
					this.tsmi_StandardWorkflow_Doc.Visible = false;		
				}
				else
				{
					tsmi_StandardWorkflow_Doc.Visible = true;
					tsmi_StandardWorkflow_Doc.Enabled = true;
				}
				// The creditor workflow item needs both an accessible workflow server and sending
				// workflows shown, whatever the module.
				if (!canWFSrv || !buildwf)
				{
					tsmi_KreditorWorkflow_Doc.Enabled = false;
					tsmi_KreditorWorkflow_Doc.Visible = false;					
				}
				else
				{
					tsmi_KreditorWorkflow_Doc.Visible = true;
					tsmi_KreditorWorkflow_Doc.Enabled = true;
				}
				tsmiSEPATransfer_Doc.Enabled = true;
				this.zusatzprüfungToolStripMenuItem.Enabled = true;
				this.tsmiShowChainDocs.Enabled = true;
				this.tsmi_SaveAsPDFPortfolioDoc_Alone.Enabled = true;
			}
			else
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.cmsDocumentAlone.Items)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						toolStripMenuItem.Enabled = true;
					}
				}
				// Restores the read-only rule after the loop above has enabled every item.
				tsmiJobServerFunctions_Doc.Enabled = flag;
			}
			// A selection that includes fixed documents cannot be renamed, split, inserted into a
			// new document or used to add a new document.
			if (m_dicSelectedDocsExtraFixed.Count != 0)
			{
				tsmiRename_Doc.Enabled = false;
				tsmiInserInToNewDocument_Doc.Enabled = false;
				tsmiSplitDokument_Doc.Enabled = false;
				tsmiAddNewDoc_Doc.Enabled = false;
			}
			else
			{
				tsmiRename_Doc.Enabled = true;
				tsmiInserInToNewDocument_Doc.Enabled = true;
				tsmiSplitDokument_Doc.Enabled = true;
				tsmiAddNewDoc_Doc.Enabled = true;
			}
			// The resubmission item is disabled for a document whose ArchivStat is 1.
			if (m_cmsTreeOpenningNode != null && m_cmsTreeOpenningNode is DocumentNode)
			{
				tsmiWiederVorlage_Doc.Enabled = !((m_cmsTreeOpenningNode as DocumentNode).ArchivStat == 1);
			}
			// This export item needs at least one document in the selection dictionary.
			tsmiExportAsGetMyInvoices_Doc.Enabled = (m_dicSelectedDocumentsExtra.Count > 0);

			ZUGPFeRDIndex zugpFeRDIdx;
			this.HasSavedZUGFeRDIndexXml(out zugpFeRDIdx);
			// The XRechnung view item follows the container kind found at the top of this method.
			tsmiViewXRechnung_Doc.Enabled = isZUFeRd;
		}

		/// <summary>
		/// Prepares the single-page menu; in scan-client mode it hands off to ReactTouchAndHold,
		/// this time with false, and cancels the menu.
		/// </summary>
		private void cmsPageAlone_Opening(object sender, CancelEventArgs e)
		{
			if (base.Context.SystemContext.Data.ScanClientModusUD)
			{
				ReactTouchAndHold(ptMouseDownOrig, false);
				e.Cancel = true;
			}
			else
			{
				// Erect and save are shown only when the opened page is the stack manager's active
				// page; without an opened node their visibility stays as it was.
				if (m_cmsTreeOpenningNode != null)
				{
					if (string.Equals(_StackManager.ActivePageUid, m_cmsTreeOpenningNode.Key))
					{
						tsmiErectPage_Page.Visible = true;
						tsmiSavePage_Page.Visible = true;
					}
					else
					{
						tsmiErectPage_Page.Visible = false;
						tsmiSavePage_Page.Visible = false;
					}
				}
				// Pages that all come from locked documents keep only printing, sending, saving,
				// properties and refresh, plus the append item, which mirrors the toolbar button's
				// enabled state.
				if (m_bPagesSelectionAllFromLocked)
				{
					foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.cmsPageAlone.Items)
					{
						System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
						if (toolStripMenuItem != null)
						{
							toolStripMenuItem.Enabled = false;
						}
					}
					tsmiAppendSelectedToPreviousDoc_Page.Enabled = tsbAppendSelectedToPreviousDoc.Enabled;
					tsmiPrint_Page.Enabled = true;
					tsmiRefreshTree_Page.Enabled = true;
					tsmiProperties_Page.Enabled = true;
					tsmiSaveAs_Page.Enabled = true;
					tsmiSendAs_Page.Enabled = true;
				}
				else
				{
					foreach (System.Windows.Forms.ToolStripItem toolStripItem2 in this.cmsPageAlone.Items)
					{
						System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2 = toolStripItem2 as ToolStripMenuItem;
						if (toolStripMenuItem2 != null)
						{
							toolStripMenuItem2.Enabled = true;
						}
					}
				}
				// Runs after the loops so that fixed pages always lose delete, rename and insert,
				// even when everything else was just enabled.
				if (m_dicSelectedPagesExtraFixed.Count != 0)
				{
					tsmiDel_Page.Enabled = false;
					tsmiRename_Page.Enabled = false;
					tsmiInserInToNewDocument_Page.Enabled = false;
				}
			}
		}
		/// <summary>
		/// Sets up the multi-select Documents submenu with the same lock rule and fixed-document
		/// rule as the single-document menu.
		/// </summary>
		private void tsmiDocuments_DropDownOpening(object sender, EventArgs e)
		{
			// SetContextMenuStrip disables this submenu when no documents are selected, and in
			// that case it is left untouched.
			if (!tsmiDocuments.Enabled)
			{
				return;
			}
			if (m_bDocsSelectionAllLocked)
			{
				foreach (ToolStripItem item in tsmiDocuments.DropDownItems)
				{
					if (item is ToolStripMenuItem)
					{
						item.Enabled = false;
					}
				}
				tsmiDel_Doc_Mult.Enabled = true;
				tsmiEditState_Doc_Mult.Enabled = true;
				tsmiPrint_Doc_Mult.Enabled = true;
				tsmiSaveAs_Doc_Mult.Enabled = true;
				tsmiSendAs_Doc_Mult.Enabled = true;
				tsmiExportAs_Doc_Mult.Enabled = true;
				tsmiDoArchive_Doc_Mult.Enabled = true;
				this.tsmi_SaveAsPDFPortfolioMultiSelect_Docs.Enabled = true;
			}
			else
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.tsmiDocuments.DropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						toolStripMenuItem.Enabled = true;
					}
				}
			}
			// Fixed documents block insert and split; no matching else branch is needed because
			// the lines above have just set both items.
			if (m_dicSelectedDocsExtraFixed.Count != 0)
			{
				tsmiInserInToNewDocument_Doc_Mult.Enabled = false;
				tsmiSplitDokument_Doc_Mult.Enabled = false;
			}
		}
		/// <summary>
		/// In a locked selection only unlocking stays available.
		/// </summary>
		private void tsmiEditState_Doc_Mult_DropDownOpening(object sender, EventArgs e)
		{
			if (!tsmiEditState_Doc_Mult.Enabled)
			{
				return;
			}
			if (m_bDocsSelectionAllLocked)
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.tsmiEditState_Doc_Mult.DropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						toolStripMenuItem.Enabled = false;
					}
				}
				tsmiSetUnlockDoc_Mult.Enabled = true;
			}
			else
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem2 in this.tsmiEditState_Doc_Mult.DropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2 = toolStripItem2 as ToolStripMenuItem;
					if (toolStripMenuItem2 != null)
					{
						toolStripMenuItem2.Enabled = true;
					}
				}
			}
			// Applies in both branches: unlocking requires that no selected document is read-only.
			tsmiSetUnlockDoc_Mult.Enabled = (m_dicSelectedDocsExtraReadOnly.Count == 0);
		}
		/// <summary>
		/// Applies the filter rule to the multi-select Folders submenu, using the selected folders.
		/// </summary>
		private void tsmiFoulders_DropDownOpening(object sender, EventArgs e)
		{
			if (!tsmiFoulders.Enabled)
			{
				return;
			}
			if (!this.tsmi_FilterNoFilter.Checked && this.FoldSelectionHasFiltered())
			{
				tsmiDel_Folder_Mult.Enabled = false;
				tsmiToAnalyze_Folder_Mult.Enabled = false;
				tsmiSendAsEMail_Folder_Mult.Enabled = false;
				tsmiExportAs_Folder_Mult.Enabled = false;
				tsmiPrint_Folder_Mult.Enabled = false;
				tsmiSendAs_Folder_Mult.Enabled = false;
				return;
			}
			tsmiDel_Folder_Mult.Enabled = true;
			tsmiToAnalyze_Folder_Mult.Enabled = true;
			tsmiSendAsEMail_Folder_Mult.Enabled = true;
			tsmiExportAs_Folder_Mult.Enabled = true;
			tsmiPrint_Folder_Mult.Enabled = true;
			tsmiSendAs_Folder_Mult.Enabled = true;
		}
		/// <summary>
		/// Reports whether any selected folder holds filtered documents.
		/// </summary>
		private bool FoldSelectionHasFiltered()
		{
			return this.FoldersHasFilteredDoc(this.m_dicSelectedFolderExtra);
		}
		/// <summary>
		/// Returns true at the first folder with HasFiltered and false for an empty dictionary;
		/// every value must be a FolderNode, because the as-cast yields null for any other node.
		/// </summary>
		private bool FoldersHasFilteredDoc(Dictionary<string, UltraTreeNode> folderDic)
		{
			foreach (UltraTreeNode current in folderDic.Values)
			{
				if ((current as FolderNode).HasFiltered)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Gathers the folder nodes that NodeEnumerator yields from the stack root's child nodes
		/// and checks them for filtered documents.
		/// </summary>
		public bool StackHasFilteredDoc()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			// Unlike GetDictAllFolderFromStack this uses Add without checking the key first, so a
			// repeated folder key raises an ArgumentException.
			NodeEnumerator enumerator = new NodeEnumerator(m_StapelRootNode.Nodes);
			try
			{
				while (enumerator.MoveNext())
				{
					UltraTreeNode current = enumerator.Current;
					if (current is FolderNode)
					{
						dictionary.Add(current.Key, current);
					}
				}
			}
			finally
			{
				// The finally block disposes the enumerator when it implements IDisposable, which
				// matches what foreach would do.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return this.FoldersHasFilteredDoc(dictionary);
		}
		/// <summary>
		/// Sets up the multi-select Pages submenu: the lock rule keeps print, send, save and the
		/// append item that mirrors the toolbar, and fixed pages lose delete.
		/// </summary>
		private void tsmiPages_DropDownOpening(object sender, EventArgs e)
		{
			if (!tsmiPages.Enabled)
			{
				return;
			}
			if (m_bPagesSelectionAllFromLocked)
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.tsmiPages.DropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem = toolStripItem as ToolStripMenuItem;
					if (toolStripMenuItem != null)
					{
						toolStripMenuItem.Enabled = false;
					}
				}
				// Keeps this item in step with the toolbar's append button, which has its own
				// enabling rules.
				tsmiAppendSelectedToPreviousDoc_Page_Mult.Enabled = tsbAppendSelectedToPreviousDoc.Enabled;
				tsmiPrint_Page_Mult.Enabled = true;
				tsmiSendAs_Page_Mult.Enabled = true;
				tsmiSaveAs_Page_Mult.Enabled = true;
			}
			else
			{
				foreach (System.Windows.Forms.ToolStripItem toolStripItem2 in this.tsmiPages.DropDownItems)
				{
					System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2 = toolStripItem2 as ToolStripMenuItem;
					if (toolStripMenuItem2 != null)
					{
						toolStripMenuItem2.Enabled = true;
					}
				}
			}
			if (this.m_dicSelectedPagesExtraFixed.Count != 0)
			{
				tsmiDel_Page_Mult.Enabled = false;
			}
		}
		/// <summary>
		/// Runs OCR with the stack container type.
		/// </summary>
		private void tsmiDoOCR_Stack_Click(object sender, EventArgs e)
		{
			DoOcr(UAContainerType.Stack);
		}
		private void tsmiDelOcr_Page_Mult_Click(object sender, EventArgs e)
		{
			DeleteOcr(UAContainerType.Stack);
		}
		/// <summary>
		/// Collects the folder nodes that NodeEnumerator yields from the stack root's child nodes;
		/// if a key repeats, the first node wins.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllFolderFromStack()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			NodeEnumerator enumerator = new NodeEnumerator(m_StapelRootNode.Nodes);
			try
			{
				while (enumerator.MoveNext())
				{
					UltraTreeNode current = enumerator.Current;
					if (current is FolderNode && !dictionary.ContainsKey(current.Key))
					{
						dictionary.Add(current.Key, current);
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return dictionary;
		}
		/// <summary>
		/// Builds on the stack's folder dictionary and collects the document nodes under each
		/// folder. For example, two folders with three documents each give six entries unless keys
		/// repeat.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllDocsFromStack()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			foreach (UltraTreeNode current in this.GetDictAllFolderFromStack().Values)
			{
				NodeEnumerator enumerator = new NodeEnumerator(current.Nodes);
				try
				{
					while (enumerator.MoveNext())
					{
						UltraTreeNode current2 = enumerator.Current;
						if (current2 is DocumentNode && !dictionary.ContainsKey(current2.Key))
						{
							dictionary.Add(current2.Key, current2);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return dictionary;
		}
		/// <summary>
		/// Same as GetDictAllDocsFromStack, but it starts from the selected folders instead of
		/// every folder in the stack.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllDocsFromFolderSelection()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			foreach (UltraTreeNode current in this.m_dicSelectedFolderExtra.Values)
			{
				NodeEnumerator enumerator = new NodeEnumerator(current.Nodes);
				try
				{
					while (enumerator.MoveNext())
					{
						UltraTreeNode current2 = enumerator.Current;
						if (current2 is DocumentNode && !dictionary.ContainsKey(current2.Key))
						{
							dictionary.Add(current2.Key, current2);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return dictionary;
		}
		/// <summary>
		/// Takes the stack's documents, which come from its folders, and collects their page nodes,
		/// removing repeated keys.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllPagesFromStack()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			foreach (UltraTreeNode current in this.GetDictAllDocsFromStack().Values)
			{
				NodeEnumerator enumerator = new NodeEnumerator(current.Nodes);
				try
				{
					while (enumerator.MoveNext())
					{
						UltraTreeNode current2 = enumerator.Current;
						if (current2 is PageNode && !dictionary.ContainsKey(current2.Key))
						{
							dictionary.Add(current2.Key, current2);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return dictionary;
		}
		/// <summary>
		/// Pages of every document under the selected folders, keyed by page key.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllPagesFromFolderSelection()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			foreach (UltraTreeNode current in this.GetDictAllDocsFromFolderSelection().Values)
			{
				NodeEnumerator enumerator = new NodeEnumerator(current.Nodes);
				try
				{
					while (enumerator.MoveNext())
					{
						UltraTreeNode current2 = enumerator.Current;
						if (current2 is PageNode && !dictionary.ContainsKey(current2.Key))
						{
							dictionary.Add(current2.Key, current2);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return dictionary;
		}
		/// <summary>
		/// Pages directly under the selected documents; an empty document selection returns an
		/// empty dictionary.
		/// </summary>
		private Dictionary<string, UltraTreeNode> GetDictAllPagesFromDocSelection()
		{
			Dictionary<string, UltraTreeNode> dictionary = new Dictionary<string, UltraTreeNode>();
			foreach (UltraTreeNode current in this.m_dicSelectedDocumentsExtra.Values)
			{
				NodeEnumerator enumerator = new NodeEnumerator(current.Nodes);
				try
				{
					while (enumerator.MoveNext())
					{
						UltraTreeNode current2 = enumerator.Current;
						if (current2 is PageNode && !dictionary.ContainsKey(current2.Key))
						{
							dictionary.Add(current2.Key, current2);
						}
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			return dictionary;
		}
	}
}
