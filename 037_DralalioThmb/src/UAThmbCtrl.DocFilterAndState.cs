/*
 * Manages the document filter and several document actions of a thumbnail tree control. The filter
 * menu items and a StackFilter object are kept in step in both directions: LoadDocFilter ticks
 * items from a stored filter, and BuildNewFilter turns the ticked items back into a filter.
 * SetDocFilter then saves that filter and rebuilds the tree only if it differs from the active
 * _DocFilter. CheckNoFilter keeps the "no filter" item and the toolbar filter icon matched to the
 * other items. The remaining handlers send selected stacks, folders or documents to DMS
 * processing, edit one document's status through a dialog, remove blank pages and print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Dralalio.Common;
using Dralalio.UACommonUD;
using UAManagement;
using Dralalio.Thmb.Properties;
using Dralalio.Thmb.Menu;
using Dralalio.DB;
using common_cs;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;
using System.Collections;
using UAManagement.Archivserver;
using Dralalio.Thmb.Dialog;

namespace Dralalio.Thmb
{
	public partial class UAThmbCtrl : UVComponent, UACommonUD.IDocumentIDsSelectable, IUAThmbCtrl
	{
		/// <summary>
		/// Sends the current selection to DMS processing. It checks first, then gets the selection
		/// and stops on an empty one-of document or when no document IDs are found. Only the Folder
		/// and Document cases call a processing method, so only they set dicNode; Stack and NONE
		/// leave it null and the selection is not moved.
		/// </summary>
		private void SendDms(UAContainerType nodeType)
		{
			if (!CheckBeforDocProcessing(nodeType)) return;
			string selectionDesc = "Vorgang";
			var retS = GetSelect4SendAsWithWarningCheck(nodeType);
			// A non-null UtnOneOfEmpty means some part of the selection has no documents; the
			// warning is shown and nothing is sent.
			if (retS.UtnOneOfEmpty != null)
			{
				ShowWarnig4Vorgang_EmptyDoc(retS.UtnOneOfEmpty, retS.UtnOneOfEmptyVisiblePosition);
				return; // Abbrechen
			}
			if (retS.StrlDocIDs == null || !retS.StrlDocIDs.Any())
			{
				ShowNoDocMsg(selectionDesc);
				return;
			}
			Dictionary<string, UltraTreeNode> dicNode = null;
			bool processSuccesfull = true;
			Cursor = Cursors.WaitCursor;
			var selectedNodesCount = ThmbTree.SelectedNodes.Count;
			// With no selected tree nodes nothing is processed and only the cursor is restored.
			if (selectedNodesCount > 0)
			{
				UltraTreeNode selectedNode = ThmbTree.SelectedNodes[selectedNodesCount - 1];
				switch (nodeType)
				{
					case UAContainerType.Stack:
						break; //no Special in Stack
					case UAContainerType.Folder:
						// Both branches use the same dictionary; one entry goes through the
						// single-folder call with its key, and any other count passes all keys as
						// an array.
						if (m_dicSelectedFolderExtra.Count == 1)
						{
							dicNode = m_dicSelectedFolderExtra;
							processSuccesfull = _stapel.DMSProcessOnFolder(dicNode.First().Key);
							Cursor = Cursors.Default;
						}
						else
						{
							dicNode = m_dicSelectedFolderExtra;
							processSuccesfull = _stapel.DMSProcessOnFolders(dicNode.Keys.ToArray());
							Cursor = Cursors.Default;
						}
						break;

					case UAContainerType.Document:
						{
							// The array is sized to the dictionary and filled with each node's own
							// Key, in the dictionary's value order.
							string[] strlDocIDS = new string[m_dicSelectedDocumentsExtra.Count];
							int i = 0;

							if (m_dicSelectedDocumentsExtra.Count > 0)
							{
								dicNode = m_dicSelectedDocumentsExtra;
							}

							foreach (var node in m_dicSelectedDocumentsExtra.Values)
							{
								strlDocIDS[i] = node.Key;
								i++;
							}

							// The array is empty only when the dictionary is empty; then
							// processSuccesfull stays true but dicNode stays null, so nothing is
							// reselected.
							if (strlDocIDS.Any())
							{
								processSuccesfull = _stapel.DMSProcessOnDocuments(strlDocIDS);
							}
							break;
						}
					case UAContainerType.NONE:
						break; //no Special in Event
					default:
						break;
				}

				//Has at least one document been send?
				if (dicNode != null && dicNode.Count() > 0 & processSuccesfull == true)
				{
					//Select next visible node
					UltraTreeNode utnLast = dicNode.Last().Value;
					// The last entry of the processed dictionary is the starting point, and the
					// whole dictionary is passed along with it. The selection is cleared before
					// the found node is made active.
					var utnNextVisible = GetNextVisbleNode(utnLast, dicNode);
					ThmbTree.SelectedNodes.Clear();
					SetActiveFromNode(utnNextVisible);
				}
			}
			// Restores the cursor on every path that passed the wait-cursor line, including Stack,
			// NONE and a failed process.
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// The tooltip is switched off both while hovering over the tree and when the mouse leaves
		/// it.
		/// </summary>
		private void ThmbTree_MouseHover(object sender, EventArgs e)
		{
			m_tipInfo.Enabled = Infragistics.Win.DefaultableBoolean.False;
		}
		private void ThmbTree_MouseLeave(object sender, EventArgs e)
		{
			m_tipInfo.Enabled = Infragistics.Win.DefaultableBoolean.False;
		}
		/// <summary>
		/// Unchecks every filter item, including ShowCustomFilter, and lets CheckNoFilter set the
		/// no-filter item and the blue icon. A default StackFilter is then applied, which
		/// SetDocFilter saves and rebuilds only if it differs from the active filter.
		/// </summary>
		private void tsmiFilterNoFilter_Click(object sender, EventArgs e)
		{
			tsmi_ShowCustomFilter.Checked = false;
			tsmi_FilterArchived.Checked = false;
			tsmi_FilterExportedFibu.Checked = false;
			tsmi_FilterExportedDMS.Checked = false;
			tsmi_FilterLocked.Checked = false;
			tsmi_FilterReadOnly.Checked = false;
			tsmi_FilterStateRed.Checked = false;
			tsmi_FilterStateGreen.Checked = false;
			tsmi_FilterStateYellow.Checked = false;
            tsmi_FilterZUGFeRD.Checked = false;
            tsmi_FilterXRechnung.Checked = false;
            tsmi_FilterFixiert.Checked = false;
			CheckNoFilter();
			var new_DocFilter = new UACommonUD.StackFilter(Modul, Context.UserContext);
			SetDocFilter(new_DocFilter);
			ShowCustomFilter();
		}
		/// <summary>
		/// Loads the stored filter and makes it active without rebuilding the tree, then ticks the
		/// menu items to match. The Fixiert combinations and the container type only tick items and
		/// do not clear the others, so those items keep their current state in the other cases.
		/// </summary>
		private void LoadDocFilter()
		{
			var docfilter = new UACommonUD.StackFilter(Modul, Context.UserContext);
			docfilter.Load();
			this._DocFilter = docfilter;
			tsmi_ShowCustomFilter.Checked = docfilter.ShowCustomFilter;
			// NONE and NOT_ARCHIVED both leave the item unchecked, so the menu cannot tell them
			// apart.
			switch (docfilter.ArchivingState)
			{
				case UACommonUD.ArchivingState.NONE:
				case UACommonUD.ArchivingState.NOT_ARCHIVED:
					tsmi_FilterArchived.Checked = false;
					break;
				case UACommonUD.ArchivingState.ARCHIVED:
					tsmi_FilterArchived.Checked = true;
					break;
			}
			// Two items together encode the four export states: FIBU_EXPORTED is Fibu only, and
			// DMS_FIBU_EXPORTED is both items.
			switch (docfilter.ExportingState)
			{
				case UACommonUD.ExportingState.NONE:
				case UACommonUD.ExportingState.NOT_EXPORTED:
					tsmi_FilterExportedFibu.Checked = false;
					tsmi_FilterExportedDMS.Checked = false;
					break;
				case UACommonUD.ExportingState.FIBU_EXPORTED:
					tsmi_FilterExportedFibu.Checked = true;
					tsmi_FilterExportedDMS.Checked = false;
					break;
				case UACommonUD.ExportingState.DMS_EXPORTED:
					tsmi_FilterExportedFibu.Checked = false;
					tsmi_FilterExportedDMS.Checked = true;
					break;
				case UACommonUD.ExportingState.DMS_FIBU_EXPORTED:
					tsmi_FilterExportedFibu.Checked = true;
					tsmi_FilterExportedDMS.Checked = true;
					break;
				default:
					break;
			}
			// Locked, ReadOnly and Fixiert together encode the editing state; for example,
			// LockedandReadOnly ticks Locked and ReadOnly.
			switch (docfilter.EditingState)
			{
				case StackFilterEditingState.NONE:
				case StackFilterEditingState.NotLocked:
					tsmi_FilterLocked.Checked = false;
					tsmi_FilterReadOnly.Checked = false;
					break;
				case StackFilterEditingState.Locked:
					tsmi_FilterLocked.Checked = true;
					tsmi_FilterReadOnly.Checked = false;
					break;
				case StackFilterEditingState.ReadOnly:
					tsmi_FilterLocked.Checked = false;
					tsmi_FilterReadOnly.Checked = true;
					break;
				case StackFilterEditingState.LockedandReadOnly:
					tsmi_FilterLocked.Checked = true;
					tsmi_FilterReadOnly.Checked = true;
					break;
				case StackFilterEditingState.Fixiert:
					tsmi_FilterFixiert.Checked = true;
					break;
				case StackFilterEditingState.LockedAndFestgestellt:
					tsmi_FilterLocked.Checked = true;
					tsmi_FilterFixiert.Checked = true;
					break;
				case StackFilterEditingState.FestgestelltAndReadOnly:
					tsmi_FilterFixiert.Checked = true;
					tsmi_FilterReadOnly.Checked = true;
					break;
				case StackFilterEditingState.LockedAndFestgestalesAndReadOnly:
					tsmi_FilterLocked.Checked = true;
					tsmi_FilterFixiert.Checked = true;
					tsmi_FilterReadOnly.Checked = true;
					break;
				default:
					break;
			}
			// None of the seven light states ticks all three items; BuildNewFilter turns all three
			// ticked into NoFilter, which loads back as all three unchecked.
			switch (docfilter.SignalLightState)
			{
				case StackFilterLightState.NoFilter:
					tsmi_FilterStateRed.Checked = false;
					tsmi_FilterStateYellow.Checked = false;
					tsmi_FilterStateGreen.Checked = false;
					break;
				case StackFilterLightState.StateRed:
					tsmi_FilterStateRed.Checked = true;
					tsmi_FilterStateYellow.Checked = false;
					tsmi_FilterStateGreen.Checked = false;
					break;
				case StackFilterLightState.StateYellow:
					tsmi_FilterStateRed.Checked = false;
					tsmi_FilterStateYellow.Checked = true;
					tsmi_FilterStateGreen.Checked = false;
					break;
				case StackFilterLightState.StateGreen:
					tsmi_FilterStateRed.Checked = false;
					tsmi_FilterStateYellow.Checked = false;
					tsmi_FilterStateGreen.Checked = true;
					break;
				case StackFilterLightState.StateRedYellow:
					tsmi_FilterStateRed.Checked = true;
					tsmi_FilterStateYellow.Checked = true;
					tsmi_FilterStateGreen.Checked = false;
					break;
				case StackFilterLightState.StateRedGreen:
					tsmi_FilterStateRed.Checked = true;
					tsmi_FilterStateYellow.Checked = false;
					tsmi_FilterStateGreen.Checked = true;
					break;
				case StackFilterLightState.StateYellowGreen:
					tsmi_FilterStateRed.Checked = false;
					tsmi_FilterStateYellow.Checked = true;
					tsmi_FilterStateGreen.Checked = true;
					break;
				default:
					break;
			}
            // A null container type leaves both container items unchanged.
            if (docfilter.DocContainerType.HasValue)
            {
                switch (docfilter.DocContainerType.Value)
                {
                    case StackFilterDocContainerArt.ZUGFeRD:
                        tsmi_FilterZUGFeRD.Checked = true;
                        break;
                    case StackFilterDocContainerArt.XRechnung:
                        tsmi_FilterXRechnung.Checked = true;
                        break;
                    case StackFilterDocContainerArt.Both:
                        tsmi_FilterXRechnung.Checked = true;
                        tsmi_FilterZUGFeRD.Checked = true;
                        break;
                }
            }
            // Run after all items are set, so the no-filter item and toolbar icon match the loaded
            // state.
            CheckNoFilter();
		}
		/// <summary>
		/// Compares with the static StackFilter.Equals. Only a successful Save replaces _DocFilter
		/// and rebuilds the tree; if the save fails, the old filter stays active even though the
		/// menu items may show the new choice.
		/// </summary>
		private void SetDocFilter(UACommonUD.StackFilter docFilter)
		{
			if (!UACommonUD.StackFilter.Equals(docFilter, _DocFilter))
			{
				if (docFilter.Save())
				{
					this._DocFilter = docFilter;
					buildTree();
				}
			}
		}
		/// <summary>
		/// Reads the stored filter again and rebuilds only when it differs from the active one. It
		/// does not update the menu items, but it always calls ShowCustomFilter.
		/// </summary>
		public void ReloadDocFilter()
		{
			UACommonUD.StackFilter docfilter = new UACommonUD.StackFilter(Modul, Context.UserContext);
			docfilter.Load();
			if (!UACommonUD.StackFilter.Equals(docfilter, _DocFilter))
			{
				this._DocFilter = docfilter;
				buildTree();
			}
			ShowCustomFilter();
		}
		/// <summary>
		/// Called after a filter item changes: it builds a filter from the current ticks and
		/// applies it through SetDocFilter.
		/// </summary>
		private void SetFilterFromTSMI()
		{
			UACommonUD.StackFilter newDocFilter = BuildNewFilter();
			SetDocFilter(newDocFilter);
		}
		/// <summary>
		/// Starts from a default filter and, within each group, lets later conditions overwrite
		/// earlier ones. Example: with Locked and ReadOnly ticked and Fixiert not, the editing
		/// state goes Locked, then ReadOnly, then LockedandReadOnly, and the three-item checks
		/// below do not match. With all three ticked, it ends as LockedAndFestgestalesAndReadOnly.
		/// </summary>
		private UACommonUD.StackFilter BuildNewFilter()
		{
			UACommonUD.StackFilter newDocFilter = new UACommonUD.StackFilter(Modul, Context.UserContext);
			newDocFilter.ShowCustomFilter = tsmi_ShowCustomFilter.Checked;
			//ArchivingState:
			if (tsmi_FilterArchived.Checked) newDocFilter.ArchivingState = UACommonUD.ArchivingState.ARCHIVED;
			//ExportingState:
			if (tsmi_FilterExportedDMS.Checked) newDocFilter.ExportingState = UACommonUD.ExportingState.DMS_EXPORTED;
			// With both export items ticked, this line first sets FIBU_EXPORTED, and the next line
			// then upgrades it to DMS_FIBU_EXPORTED.
			if (tsmi_FilterExportedFibu.Checked) newDocFilter.ExportingState = UACommonUD.ExportingState.FIBU_EXPORTED;
			if (tsmi_FilterExportedDMS.Checked && tsmi_FilterExportedFibu.Checked) newDocFilter.ExportingState = UACommonUD.ExportingState.DMS_FIBU_EXPORTED;
			//EditingState:
			if (tsmi_FilterLocked.Checked) newDocFilter.EditingState = StackFilterEditingState.Locked;
			// Fixiert alone yields Fixiert; ReadOnly, checked next, overwrites it and is then
			// refined by the combination lines.
			if (tsmi_FilterFixiert.Checked) newDocFilter.EditingState = StackFilterEditingState.Fixiert;
			if (tsmi_FilterReadOnly.Checked) newDocFilter.EditingState = StackFilterEditingState.ReadOnly;
			if (tsmi_FilterReadOnly.Checked && tsmi_FilterLocked.Checked) newDocFilter.EditingState = StackFilterEditingState.LockedandReadOnly;
			if (tsmi_FilterReadOnly.Checked && tsmi_FilterLocked.Checked && tsmi_FilterFixiert.Checked) newDocFilter.EditingState = StackFilterEditingState.LockedAndFestgestalesAndReadOnly;
			if (tsmi_FilterReadOnly.Checked && tsmi_FilterFixiert.Checked && !tsmi_FilterLocked.Checked) newDocFilter.EditingState = StackFilterEditingState.FestgestelltAndReadOnly;
			if (tsmi_FilterLocked.Checked && tsmi_FilterFixiert.Checked && !tsmi_FilterReadOnly.Checked) newDocFilter.EditingState = StackFilterEditingState.LockedAndFestgestellt;
			//SignalLightState:
			if (tsmi_FilterStateRed.Checked && tsmi_FilterStateYellow.Checked && tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.NoFilter;
			if (tsmi_FilterStateRed.Checked && !tsmi_FilterStateYellow.Checked && !tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateRed;
			if (!tsmi_FilterStateRed.Checked && tsmi_FilterStateYellow.Checked && !tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateYellow;
			if (!tsmi_FilterStateRed.Checked && !tsmi_FilterStateYellow.Checked && tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateGreen;
			if (tsmi_FilterStateRed.Checked && tsmi_FilterStateYellow.Checked && !tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateRedYellow;
			if (tsmi_FilterStateRed.Checked && !tsmi_FilterStateYellow.Checked && tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateRedGreen;
			if (!tsmi_FilterStateRed.Checked && tsmi_FilterStateYellow.Checked && tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.StateYellowGreen;
			if (!tsmi_FilterStateRed.Checked && !tsmi_FilterStateYellow.Checked && !tsmi_FilterStateGreen.Checked) newDocFilter.SignalLightState = StackFilterLightState.NoFilter;
            //DocContainerType:
            if (tsmi_FilterZUGFeRD.Checked) newDocFilter.DocContainerType = StackFilterDocContainerArt.ZUGFeRD;
            if (tsmi_FilterXRechnung.Checked) newDocFilter.DocContainerType = StackFilterDocContainerArt.XRechnung;
            if (tsmi_FilterZUGFeRD.Checked && tsmi_FilterXRechnung.Checked) newDocFilter.DocContainerType = StackFilterDocContainerArt.Both;
            // With neither container item ticked the container type is cleared to null, so it no
            // longer filters.
            if (!tsmi_FilterZUGFeRD.Checked && !tsmi_FilterXRechnung.Checked) newDocFilter.DocContainerType = null;

            // When no filter item is ticked, the built filter is replaced by a default one that
            // keeps only ShowCustomFilter. CheckNoFilter also updates the toolbar icon as a side
            // effect.
            if (CheckNoFilter())
			{
				newDocFilter = new UACommonUD.StackFilter(Modul, Context.UserContext);
				newDocFilter.ShowCustomFilter = tsmi_ShowCustomFilter.Checked;
			}
			return newDocFilter;
		}
		/// <summary>
		/// Returns true only when all eleven filter items, not counting ShowCustomFilter, are
		/// unchecked. It sets the no-filter item and the funnel icon to match, but never unchecks
		/// other items.
		/// </summary>
		private bool CheckNoFilter()
		{
			// At a DPI factor of exactly 1.0 the resource image is used directly; any other factor
			// lets the helper set a scaled icon for the given key.
			float dpifactor = CDPI_AwareHelper.GetDPIFactor(this);
			if (tsmi_FilterArchived.Checked == false && tsmi_FilterExportedFibu.Checked == false && tsmi_FilterExportedDMS.Checked == false && tsmi_FilterLocked.Checked == false &&
				tsmi_FilterReadOnly.Checked == false && tsmi_FilterStateRed.Checked == false && tsmi_FilterStateGreen.Checked == false && tsmi_FilterStateYellow.Checked == false &&
                tsmi_FilterFixiert.Checked == false && tsmi_FilterZUGFeRD.Checked == false && tsmi_FilterXRechnung.Checked == false)
			{
				tsmi_FilterNoFilter.Checked = true;
				//DPI - Betrachtung für ToolStrip
				if (dpifactor == (float)1.0)
				{
					tsbFilter.Image = Properties.Resources.Trichter3;
				}
				else
				{
					CDPI_AwareHelper.SetIconByToolButton(dpifactor, this.tsbFilter, CDPI_AwareHelper.IconKey.FilterBlue);
				}
			}
			else
			{
				tsmi_FilterNoFilter.Checked = false;
				//DPI - Betrachtung für ToolStrip
				if (dpifactor == (float)1.0)
				{
					tsbFilter.Image = Properties.Resources.TrichterRad;
				}
				else
				{
					CDPI_AwareHelper.SetIconByToolButton(dpifactor, this.tsbFilter, CDPI_AwareHelper.IconKey.FilterRed);
				}
			}
			return tsmi_FilterNoFilter.Checked;
		}
		/// <summary>
		/// Builds and applies a filter from the current item states, then passes the resulting
		/// active filter on; the Fibu, DMS, Locked and light handlers below do the same.
		/// </summary>
		private void tsmi_FilterArchived_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void CheckActiveDocumentWithStackFilter(UACommonUD.StackFilter DocFilter)
		{
		}
		private void tsmi_FilterExportedFibu_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void tsmi_FilterExportedDMS_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void tsmi_FilterLocked_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void tsmi_FilterStateRed_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void tsmi_FilterStateYellow_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		private void tsmi_FilterStateGreen_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
			CheckActiveDocumentWithStackFilter(_DocFilter);
		}
		#region CMS-Dokumentenstatus-ändern...
		/// <summary>
		/// Opens the status dialog for the document under the context-menu node, but only if that
		/// node is a DocumentNode and its document is found. The dialog is preset from the
		/// document, and on OK its choices are written back.
		/// </summary>
		private void tsmi_DocStateEdit_Click(object sender, EventArgs e)
		{
			// The dialog gets the SEPA flag only for stacks of type SEPA.
			Boolean isSephaStack = (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.SEPA);
			DlgStatus dlgStatus = new DlgStatus(Modul, Context.SystemContext.Data.SBAFix, isSephaStack);
			if (m_cmsTreeOpenningNode is DocumentNode)
			{
				UACommonUD.CCapUDDocument document = _StackManager.GetDocumentFromID(m_cmsTreeOpenningNode.Key);
				if (document != null)
				{
					switch (document.ArchivStatus)
					{
						case UACommonUD.ArchivingState.NONE:
						case UACommonUD.ArchivingState.NOT_ARCHIVED:
							dlgStatus.CheckStateArchived = CheckState.Unchecked;
							break;
						case UACommonUD.ArchivingState.ARCHIVED:
							dlgStatus.CheckStateArchived = CheckState.Checked;
							break;
					}
					switch (document.ExportStatus)
					{
						case UACommonUD.ExportingState.NONE:
						case UACommonUD.ExportingState.NOT_EXPORTED:
							dlgStatus.CheckStateExportedDMS = CheckState.Unchecked;
							dlgStatus.CheckStateExportedFibu = CheckState.Unchecked;
							break;
						case UACommonUD.ExportingState.FIBU_EXPORTED:
							dlgStatus.CheckStateExportedDMS = CheckState.Unchecked;
							dlgStatus.CheckStateExportedFibu = CheckState.Checked;
							break;
						case UACommonUD.ExportingState.DMS_EXPORTED:
							dlgStatus.CheckStateExportedDMS = CheckState.Checked;
							dlgStatus.CheckStateExportedFibu = CheckState.Unchecked;
							break;
						case UACommonUD.ExportingState.DMS_FIBU_EXPORTED:
							dlgStatus.CheckStateExportedDMS = CheckState.Checked;
							dlgStatus.CheckStateExportedFibu = CheckState.Checked;
							break;
					}
					// READONLY leaves CheckStateLocked at the dialog's own initial value.
					switch (document.GesperrtStatus)
					{
						case UACommonUD.EditingState.NONE:
							dlgStatus.CheckStateLocked = CheckState.Indeterminate;
							break;
						case UACommonUD.EditingState.UNLOCKED:
							dlgStatus.CheckStateLocked = CheckState.Unchecked;
							break;
						case UACommonUD.EditingState.LOCKED:
							dlgStatus.CheckStateLocked = CheckState.Checked;
							break;
						case UACommonUD.EditingState.READONLY:
							//Nothing to do
							break;
					}
					// Read-only and fixed are taken from the tree node, not from the document
					// object.
					if ((m_cmsTreeOpenningNode as DocumentNode).ReadOnly)
					{
						dlgStatus.ReadOnlyFlag = true;
					}
					if ((m_cmsTreeOpenningNode as DocumentNode).ThumbDocFix)
					{
						dlgStatus.CheckStateFixed = CheckState.Checked;
					}
					// Only an ERROR_FLAG of exactly 1 presets the error box as checked.
					if (document.ERROR_FLAG == 1)
					{
						dlgStatus.CheckStateError = CheckState.Checked;
					}
					// Für SEPA-Archive: SEPA-Status des Dokuments übernehmen
					dlgStatus.SepaState = document.SepaStatus;
					if (dlgStatus.ShowDialog() == DialogResult.OK)
					{
						// Changes go into the object returned by Clone and reach the document only
						// through the DocumentState assignment at the end.
						UACommonUD.DocState new_docstate = document.DocumentState.Clone() as UACommonUD.DocState;
						switch (dlgStatus.CheckStateArchived)
						{
							case CheckState.Unchecked:
								new_docstate.ArchivingState = UACommonUD.ArchivingState.NOT_ARCHIVED;
								break;
							case CheckState.Checked:
								new_docstate.ArchivingState = UACommonUD.ArchivingState.ARCHIVED;
								break;
							case CheckState.Indeterminate:
								new_docstate.ArchivingState = UACommonUD.ArchivingState.NONE;
								break;
						}
						// The four checks each need a matching pair of boxes. A mixed pair such as
						// DMS Indeterminate with Fibu Checked matches none of them, so the cloned
						// export state is kept.
						if (dlgStatus.CheckStateExportedDMS == CheckState.Indeterminate && dlgStatus.CheckStateExportedFibu == CheckState.Indeterminate)
						{
							new_docstate.ExportingState = UACommonUD.ExportingState.NONE;
						}
						if (dlgStatus.CheckStateExportedDMS == CheckState.Unchecked && dlgStatus.CheckStateExportedFibu == CheckState.Unchecked)
						{
							new_docstate.ExportingState = UACommonUD.ExportingState.NOT_EXPORTED;
						}
						if (dlgStatus.CheckStateExportedDMS == CheckState.Unchecked && dlgStatus.CheckStateExportedFibu == CheckState.Checked)
						{
							new_docstate.ExportingState = UACommonUD.ExportingState.FIBU_EXPORTED;
						}
						if (dlgStatus.CheckStateExportedDMS == CheckState.Checked && dlgStatus.CheckStateExportedFibu == CheckState.Unchecked)
						{
							new_docstate.ExportingState = UACommonUD.ExportingState.DMS_EXPORTED;
						}
						if (dlgStatus.CheckStateExportedDMS == CheckState.Checked && dlgStatus.CheckStateExportedFibu == CheckState.Checked)
						{
							new_docstate.ExportingState = UACommonUD.ExportingState.DMS_FIBU_EXPORTED;
						}
						// When the document is read-only, the locked box is ignored and the cloned
						// editing state is kept.
						if (dlgStatus.ReadOnlyFlag == false)
						{
							switch (dlgStatus.CheckStateLocked)
							{
								case CheckState.Unchecked:
									new_docstate.EditingState = UACommonUD.EditingState.UNLOCKED;
									break;
								case CheckState.Checked:
									new_docstate.EditingState = UACommonUD.EditingState.LOCKED;
									break;
								case CheckState.Indeterminate:
									new_docstate.EditingState = UACommonUD.EditingState.NONE;
									break;
							}
						}
						// SEPA-Status setzen
						new_docstate.SepaState = dlgStatus.SepaState;

						//festfix flag setzen
						switch (dlgStatus.CheckStateFixed)
						{
							// An indeterminate fixed box is treated like unchecked and clears the
							// fix.
							case CheckState.Unchecked:
							case CheckState.Indeterminate:
								document.SetDocFix(false);
								break;
							case CheckState.Checked:
								document.SetDocFix(true);
								break;
						}

						//Fehler Flag setzen (nur, wenn sich der Fehler-Flag geändert hat)
						if (document.ERROR_FLAG != (dlgStatus.CheckStateError == CheckState.Checked ? 1 : 0))
						{
							// Example: an ERROR_FLAG of 2 with the box unchecked gives 2 != 0, so
							// SetErrorFlag(false) is called.
							document.SetErrorFlag(dlgStatus.CheckStateError == CheckState.Checked);
						}

						// The node is kept before the selection is cleared, the new state is
						// assigned, and the node is selected again, leaving it as the only
						// selected node.
						UltraTreeNode utn = m_cmsTreeOpenningNode;
						ThmbTree.SelectedNodes.Clear();
						document.DocumentState = new_docstate;
						utn.Selected = true;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// The read-only item only applies the rebuilt filter, without the extra call the other
		/// filter handlers make.
		/// </summary>
		private void tsmiFilterReadOnly_Click(object sender, EventArgs e)
		{
			SetFilterFromTSMI();
		}

		/// <summary>
		/// Looks up the stack, folder or document by the context node's key in the stack manager
		/// and removes its blank pages; other node types and a missing context node do nothing.
		/// </summary>
		private void tsmi_LeerseitenEntfernen_Click(object sender, EventArgs e)
		{
			UACommonUD.CStackManager OU = _stapel.StackManager;
			if (m_cmsTreeOpenningNode != null)
			{
				switch ((m_cmsTreeOpenningNode as IEventNode).EventNodeType)
				{
					case UAContainerType.Stack:
						OU.GetStackFromID(m_cmsTreeOpenningNode.Key).RemoveBlankPages();
						break;
					case UAContainerType.Folder:
						OU.GetFolderFromID(m_cmsTreeOpenningNode.Key).RemoveBlankPages();
						break;
					case UAContainerType.Document:
						OU.GetDocumentFromID(m_cmsTreeOpenningNode.Key).RemoveBlankPages();
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// With a context-menu node, prints for that node's container type. Without one, it prints
		/// for Folder, Document and NONE, in that order.
		/// </summary>
		private void tsmi_Drucken_Click(object sender, System.EventArgs e)
		{
			if (m_cmsTreeOpenningNode != null)
			{
				UAContainerType containerType = (m_cmsTreeOpenningNode as IEventNode).EventNodeType;
				Print(containerType);
			}
			else
			{
				Print(UAContainerType.Folder);
				Print(UAContainerType.Document);
				Print(UAContainerType.NONE);
			}
		}
	}
}
