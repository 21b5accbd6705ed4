/*
 * Context-menu handlers for the search report grids: starting workflows for the selected archive
 * documents, exporting them to an external DMS, copying their IDs to the clipboard, showing linked
 * documents and adding new links, plus disposal. Most handlers find out which grid opened the menu
 * by comparing the name of m_PopupOwner with TrefferListe or versionReport. IDs then come either
 * from SelectedUID or from the first column of the selected rows. The workflow handler runs its
 * checks in a fixed order (server reachable, ARO compatibility, several revisions of one document,
 * per-document eligibility) and returns with a message at the first failing check, so nothing is
 * sent unless all checks pass. The link handler reads the target's existing links and index data,
 * appends one link per chosen ID that exists in SYS_SUCHTAB, and writes the index back through an
 * archive update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using common_cs;
using common_cs.GUIControls;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Dralalio.ApproveService;
using Dralalio.Common;
using Dralalio.UACommon.ExtendedDocIndex;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD;
using Dralalio.Viewer.ViewerWF;
using UAManagement;
using UAManagement.Archiv;
using UAManagement.DB;
using static Dralalio.UACommonUD.ChainedDocsChecker;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
	public partial class SearchReport : UVComponent
	{
		private void tsmi_SendAsWorkflow_Click(object sender, EventArgs e)
		{
			#region Check Workflow Server

			// The server check comes first, so no grid selection or database work happens while
			// the workflow service is unreachable.
			WorkflowManager wfManager = new WorkflowManager(Context.SystemContext);
			if (!wfManager.CheckWorkflowService())
			{
				MessageBox.Show(
					"Der WorkflowServer steht nicht zur Verfügung.",
					"TORDALIO WorkflowServer",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
				return;
			}

			#endregion

			#region Check for aros.

			// This UID list is reused by every later check and by the final send, so all steps see
			// the same selection.
			List<string> selectedUIDs = GetSelectedUIDFromGrid(m_PopupOwner);

			WorkflowManager.AROResult result = wfManager.GetAROCompatibility(selectedUIDs.ToArray());
			// Only these two ARO results abort the send; any other result lets the handler
			// continue.
			if (result == WorkflowManager.AROResult.IS_RECHNUNG_AND_NO_RECHNUNG_MIXED ||
			    result == WorkflowManager.AROResult.IS_RECHNUNG_ARO_NOT_EQUALS)
			{
				DetailMessageBox.Show($"Die ausgewählten Einträge können nicht verschickt werden!\n\nDies kann folgende Gründe haben:\n" +
				                      $"\t1. Sie haben Allgemeine Dokumente und Rechnungsdokumente in Ihrer Auswahl.\n" +
				                      $"\t2. In Ihrer Auswahl befinden sich Rechnungen von verschiedenen Mandanten.",
					"Workflow versenden", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			#endregion

			#region Check if selected from multiple archiv ids from same base id.

			using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
			{
				conn.Open();
				BoolResult boolResult = CHelpers.ArchivIdsInsideFromSameBaseId(selectedUIDs.ToArray(), conn);
				// The send is aborted only when the result is true and also carries an Error; a
				// true result without an Error passes.
				if (boolResult.Result == true && boolResult.Error != null)
				{
					MessageBox.Show(
						$"In der Auswahl befinden sich mehrere Revisionen eines Dokuments.\n\n" +
						$"Der Vorgang wird abgebrochen.",
						"Workflow senden",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					return;
				}
			}

			#endregion

			#region check docs if need for send as workflow.

			// Each selected document is checked on its own and all results are collected first, so
			// the message below can list every refusal rather than only the first.
			List<BoolResult> boolResults = new List<BoolResult>();
			foreach (string docInGrid in selectedUIDs)
			{
				boolResults.Add(
					wfManager.CanSendAsWorkflowFromArc(docInGrid, Context.UserContext));
			}

			// A result counts as a refusal only when it is false and has an Error; a false result
			// with a null Error does not stop the send.
			string[] errors = boolResults
				.Where(c => c.Result == false && c.Error != null)
				.Select(c => c.Error.ErrorMsg)
				.ToArray();

			if (errors.Length > 0)
			{
				string details = string.Join("\n\n-------------------------------------------------------------------------------------------------------------------------------------------\n", errors);
				DetailMessageBox.Show(
					$"Die in der Auswahl befindlichen Dokumente konnten nicht versendet werden!\n\nDer Vorgang wird abgebrochen.",
					"Workflow versenden", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, true, details);
				return;
			}

			#endregion

			#region send to WF-Server

			try
			{
				List<string> sendenOk = new List<string>();
				List<string> sendenFailed = new List<string>();

				bool isMasse = false;
				// Two or more selected documents switch the start into mass mode; for example, 1
				// UID gives false and 3 UIDs give true.
				if (selectedUIDs.Count >= 2)
				{
					isMasse = true;
				}


				foreach (StartWorkflowResult se in wfManager.StartWorkflowFromArc(
					         selectedUIDs.ToArray(), Context.UserContext, isMasse))
				{
					// A result counts as started only with no error and a non-empty workflow ID. A
					// result that has an error but a non-empty ID, or no error but an empty ID,
					// goes into neither list.
					if (se.Error == StartWorkflowResult.WorkflowError.NONE &&
					    se.WFID != Guid.Empty)
					{
						string docInfo = wfManager.GetInfoStringFromUID_THIS(se.DocId);
						// Several results can carry the same DocId, so the info string is added to
						// the success list only once.
						if (sendenOk.Contains(docInfo) == false)
						{
							sendenOk.Add(docInfo);
						}
					}
					else if (se.Error != StartWorkflowResult.WorkflowError.NONE &&
					         se.WFID == Guid.Empty)
					{
						string docInfo = wfManager.GetInfoStringFromUID_THIS(se.DocId);
						if (sendenFailed.Contains(docInfo) == false)
						{
							sendenFailed.Add(docInfo + "\nDetails: " +
							                 WorkflowManager.GetWorkflowErrorString(se.Error));
						}
					}
				}

				string errorString = "";
				// Failures are gathered into one block with a header line, each entry starting on
				// a new line, and appended after the successes in the details text.
				if (sendenFailed.Count > 0)
				{
					errorString = "\n\nDokumente die nicht versendet werden konnten: ";
					foreach (string error in sendenFailed)
					{
						errorString += "\n\r" + error;
					}
				}

				// When both lists are empty, for example when every result had one of the mixed
				// combinations above, no dialog is shown at all.
				if (sendenOk.Count > 0 || String.IsNullOrWhiteSpace(errorString) == false)
				{
					string message = "";
					if (sendenOk.Count > 0)
					{
						message = "Der Workflow wurde erfolgreich gestartet.";
						if (String.IsNullOrWhiteSpace(errorString) == false)
						{
							message +=
								"\n\r\n\rBei einem oder mehreren Dokumenten sind Probleme aufgetreten." +
								"\nBitte überprüfen Sie die Details.";
						}
					}
					else if (String.IsNullOrWhiteSpace(errorString) == false)
					{
						message += "Bei einem oder mehreren Dokumenten sind Probleme aufgetreten.\n\n" +
						           "Bitte überprüfen Sie die Details.";
					}

					// The details pane lists the successful documents separated by blank lines,
					// followed by the failure block.
					DetailMessageBox.Show(message,
						"Als Workflow versenden",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						true,
						string.Join("\n\n", sendenOk) + errorString);
				}
			} catch (Exception ex)
			{
				// Any exception while starting or reporting the workflows ends up here and is
				// shown with its full ToString text.
				MessageBox.Show($"Unerwarteter Fehler beim Senden des Workflows.\n\n" +
				                $"Details: {ex.ToString()}",
					"Als Workflow versenden", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			#endregion
		}

		private void sendenAlsExterneDMSToolStripMenuItem_Click(object sender,
			EventArgs e)
		{
			ExportSelectedDocs2ExtDms();
		}

		/// <summary>
		/// Puts the UIDs of the selected documents on the clipboard as one comma-separated string,
		/// e.g. "A,B".
		/// </summary>
		private void TsmiCopyAsLincToClipboard_Click(object sender, EventArgs e)
		{
			if (m_PopupOwner.Name == TrefferListe.Name)
			{
				// With no selection in the hit list the method falls through without copying and
				// without a message; the message below is shown only for a grid other than the two
				// known ones.
				if (SelectedUID != null && SelectedUID.Count > 0)
				{
					// The clipboard is cleared before the text is built, so an old clipboard value
					// never survives this action.
					Clipboard.Clear();
					StringBuilder stringBuilder = new StringBuilder();

					foreach (var item in SelectedUID)
					{
						if (!string.IsNullOrEmpty(item))
						{
							stringBuilder.Append(item + ",");
						}
					}

					//Remove last , if appended.
					if (stringBuilder.Length > 0)
					{
						// Drops the trailing comma left by the loop, turning "A,B," into "A,B".
						stringBuilder.Length--;
					}

					Clipboard.SetText(stringBuilder.ToString());
					return;
				}
			}
			else if (m_PopupOwner.Name == versionReport.Name)
			{
				Clipboard.Clear();
				StringBuilder stringBuilder = new StringBuilder();

				// The clipboard has already been cleared at this point, so with no selected rows
				// it stays empty.
				if (this.m_PopupOwner.Selected.Rows.Count == 0)
				{
					return;
				}

				// The version grid is read by position: its first column is taken as the UID.
				var col_UID = m_PopupOwner.DisplayLayout.Bands[0].Columns[0]; //UID_ARC should be on zero position.

				for (int i = 0; i < this.m_PopupOwner.Selected.Rows.Count; i++)
				{
					var uidVal = this.m_PopupOwner.Selected.Rows[i].GetCellText(col_UID);
					if (!string.IsNullOrEmpty(uidVal))
					{
						stringBuilder.Append(uidVal + ",");
					}
				}

				//Remove last , if appended.
				if (stringBuilder.Length > 0)
				{ stringBuilder.Length--; }

				Clipboard.SetText(stringBuilder.ToString());
				return;
			}
			else
			{
				MessageBox.Show("Es könnte nichts in Zwischenablage kopiert werden.");
			}
		}

		private void TsmiShowChainDocs_Click(object sender, EventArgs e)
		{
			// Takes the UID_THIS cell of the first selected row; this expects at least one
			// selected row and a UID_THIS column in the grid.
			var uid = this.m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Value.ToString();
			ChainedDocsChecker.ShowChainedDocs(
				uid, Context.UserContext, false, true);
		}

		private void tsmi_VerlinkungAdd_Click(object sender, EventArgs e)
		{
			StringBuilder errorsBuilder = new StringBuilder();
			List<CHAINED_DOC> allAlreadyChainedDocs = new List<CHAINED_DOC>();
			DlgAddChainLink dlgAddChainLink = new DlgAddChainLink();
			string sSelectedUID = "";

			// A target is set only when exactly one document is selected; with none or several,
			// sSelectedUID stays empty and the handler ends without a dialog.
			if (m_PopupOwner.Name == TrefferListe.Name)
			{
				if (SelectedUID.Count == 1)
				{
					sSelectedUID = SelectedUID[0];
				}
			}
			else if (m_PopupOwner.Name == versionReport.Name)
			{
				if (m_PopupOwner.Selected.Rows.Count == 0)
				{
					return;
				}

				var col_UID = m_PopupOwner.DisplayLayout.Bands[0].Columns[0]; //UID_ARC should be on zero position.
				if (m_PopupOwner.Selected.Rows.Count == 1)
				{
					sSelectedUID = this.m_PopupOwner.Selected.Rows[0].GetCellText(col_UID);
				}
			}

			if (!string.IsNullOrWhiteSpace(sSelectedUID))
			{
				string targetUID = sSelectedUID;

				//show dialog
				if (dlgAddChainLink.ShowDialog(this) ==
				    System.Windows.Forms.DialogResult.OK)
				{
					// The database connection is opened only after the user confirms the dialog.
					using (OdbcConnection conn = new OdbcConnection(
						       Context.SystemContext.Data.DBContext.ConnStrUD))
					{
						conn.Open();

						//Read already chained docs for duplicate check
						CHAINED_DOC[] alreadyChained = ChainedDocsChecker.GetChainedDocs(
							targetUID, conn, out var bError,
							Context.SystemContext.Data.CurrentCultureInfo, true);

						// A failed read of the existing links throws, and nothing in this handler
						// catches it.
						if (!bError)
						{
							allAlreadyChainedDocs.AddRange(alreadyChained);
						}
						else
						{
							throw new Exception("Es ist ein Fehler beim Ermitteln der vorhanden " +
							                    "Verlinkungen aufgetreten. Details: " +
							                    ChainedDocsChecker.GetLastError());
						}

						//Check, is target doc not in the chain (from dlgChainAdd).
						if (!string.IsNullOrWhiteSpace(
							    dlgAddChainLink.IDsToTake
								    .Where(c => c == sSelectedUID).FirstOrDefault()))
						{
							// A document cannot be linked to itself, so the whole action stops if
							// the target is among the chosen IDs.
							MessageBox.Show(this,
								"In der Auswahl befindet sich auch das Ziel-Dokument.",
								"Links hinzufügen",
								MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							return;
						}

						Archive arc = new Archive(Context.UserContext);

						// Read current index data from archive
						CapIndexCollection capIndex = new CapIndexCollection(
							Context.SystemContext.Data.GetBaseSystemContext(),
							targetUID, true, false, false, false, false, false, false, false,
							false, false, false, false, false, false);


						// The current index, including its existing links, is loaded first so that
						// the new links are added to it and the update writes back the complete
						// index.
						bool b = capIndex.TransferFromArchive(targetUID);
						if (!b)
						{
							MessageBox.Show(this,
								"Es ist ein Fehler, beim Transferieren der Indexdaten aus dem " +
								"Archiv aufgetreten.",
								"Links hinzufügen",
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
							return;
						}

						foreach (string doctoAdd in dlgAddChainLink.IDsToTake)
						{
							// Placeholder name, current time and the user's short name; when the
							// archive row is found below, name, archivist and archive date are
							// replaced with the stored values.
							string sName = "NO_NAME_BELEG";

							CHAINED_DOC chainedDoc = new CHAINED_DOC(
								doctoAdd, sName, DateTime.Now,
								Context.UserContext.Data.StrKuerzel);

							using (var cmd_sel_sys_suchtab_and_chains_docs = new OdbcCommand(
								       "select A_NAME, A_DATUM, A_ZEIT, SYS_USER, " +
								       "scsd.STD_NAME " +
								       "from SYS_SUCHTAB sst left join SYS_CHAIN_STD_DOCS scsd " +
								       "on (sst.UID_THIS = scsd.ARC_UID) " +
								       "where UID_THIS = ?", conn))
							{
								cmd_sel_sys_suchtab_and_chains_docs.Parameters
									.AddWithValue("", doctoAdd);

								using (OdbcDataReader reader =
								       cmd_sel_sys_suchtab_and_chains_docs.ExecuteReader())
								{
									if (reader.Read())
									{
										// If STD_NAME is null or equal to A_NAME, the plain A_NAME
										// is used; otherwise both are combined, e.g. STD_NAME
										// "Rechnung" and A_NAME "R-17" give "Rechnung (R-17)".
										string name = reader.IsDBNull(reader.GetOrdinal("STD_NAME"))
										              || string.Equals(reader["A_NAME"].ToString(),
											              reader["STD_NAME"].ToString())
											? reader["A_NAME"].ToString()
											: string.Format("{0} ({1})", reader["STD_NAME"],
												reader["A_NAME"]);

										chainedDoc.name = name;
										chainedDoc.archivar = reader["SYS_USER"].ToString();
										chainedDoc.a_DatumArc = Archiv.GetDateTimeFromA_DatumA_Zeit(
											reader["A_DATUM"].ToString(),
											reader["A_ZEIT"].ToString(),
											Context.UserContext.Data.SystemContext.Data
												.CurrentCultureInfo,
											DateTimeStyles.None);

										// Only IDs found in SYS_SUCHTAB are added as links.
										capIndex.ChainedDocs.AddRow(chainedDoc);
									}
									else
									{
										// A missing ID does not stop the loop; it is collected and
										// shown later in the details of the result dialog.
										errorsBuilder.AppendLine("Ein Archivdokument mit ID:" +
										                         doctoAdd + " existiert nicht.");
									}
								}
							}
						}

						// Update document in archive
						StringResult updateResult = arc
							.UpdateDocIndexExt(sSelectedUID, capIndex);

						// The update is written for sSelectedUID, which holds the same value as
						// targetUID, and any error reported by it ends the action.
						if (updateResult.Error != null)
						{
							MessageBox.Show(this,
								"Fehler bei der Archivierung. Details: " +
								updateResult.Error?.ErrorMsg,
								"Links hinzufügen",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
							return;
						}
						else
						{
							// An empty result with no error means no new archive revision was
							// created; the license note is added when the instance is not
							// registered.
							if (string.IsNullOrWhiteSpace(updateResult.Result))
							{
								string sMsg = "Es konnte keine Revision der Archivierung " +
								              "erstellt werden.";

								if (!SuccessfullRegistered)
								{
									sMsg += $" Die Instanz ist nicht registriert (Lizenz).";
								}

								if (updateResult.Error != null)
								{
									sMsg += "\nDetails: " + updateResult.Error?.ErrorMsg;
								}

								MessageBox.Show(this, sMsg, "Links hinzufügen",
									MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
								return;
							}

							MessageBoxIcon icon = MessageBoxIcon.Asterisk;

							string message =
								"Verlinkung wurde erfolgreich hinzugefügt";

							// When some chosen IDs did not exist, the links that were found are
							// still saved, but the dialog switches to a warning icon and shows the
							// collected problems as details.
							if (errorsBuilder.Length > 0)
							{
								icon = MessageBoxIcon.Exclamation;
								message =
									"Verlinkung wurde hinzugefügt!" +
									"\n\nEs sind Probleme aufgetreten, bitte überprüfen" +
									" Sie die Details für mehr Informationen.";
							}

							DetailMessageBox.Show(message,
								"Links hinzufügen",
								MessageBoxButtons.OK,
								icon,
								(errorsBuilder.Length > 0), errorsBuilder.ToString()
							);
						}
					}
				}
			}
		}

		/// <summary>
		/// Disposes the designer components container only during explicit disposal, then lets the
		/// base class release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
