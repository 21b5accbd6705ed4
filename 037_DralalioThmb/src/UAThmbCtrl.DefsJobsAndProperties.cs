/*
 * Sends the documents selected in the thumbnail tree to a job server, and shows property dialogs
 * for tree nodes. SendDocumentsAsJobs collects the keys from m_dicSelectedDocumentsExtra and moves
 * those documents into a new JOB folder in the current stack _stapel. That folder is then
 * reparented to a system stack and the stack is updated. The method builds a JobData from the
 * dialog and the user and mandant contexts and passes it to the WCF job server; if the send fails,
 * the folder is restored into the stack as a normal folder. tsmi_Properties_Click reads
 * m_cmsTreeOpenningNode, which is set outside this code, and opens the dialog that matches the
 * node's container type.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.ServiceModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinRadialMenu;

using Dralalio.Common;

#pragma warning disable CS0169
#pragma warning disable CS8618
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS0168
#pragma warning disable CS8603
#pragma warning disable CS8625
#pragma warning disable CS0162
#pragma warning disable CS0168
#pragma warning disable CS8600
#pragma warning disable CS0169

namespace Dralalio.Thmb
{
	#region UAThmb

	/// <summary>
	/// Der Thumbailser wird angezeigt.
	/// </summary>
	public partial class UAThmbCtrl : common_cs.UVComponent, UACommonUD.IDocumentIDsSelectable, IUAThmbCtrl
	{
		#region Defs

		/// <summary>
		/// Ergebnis-Typ
		/// </summary>
		public enum Status
		{
			/// <summary>
			/// Success is zero and every failure value is negative.
			/// </summary>
			OK = 0,
			CONNECTION_ERROR = -1,
			QUERY_ERROR = -2,
			NOT_OK = -3
		}

		/// <summary>
		/// Consecutive positions 0 to 4, from StatusIndx through Sepa.
		/// </summary>
		private enum DDocBoxIdx
		{
			StatusIndx = 0,
			GespertIndx = 1,
			ExportiertIndx = 2,
			Archiviert = 3,
			Sepa = 4
		}

		/// <summary>
		/// Right is 0 and Left is 1.
		/// </summary>
		private enum RotateDirection
		{
			Right = 0,
			Left = 1,
		}
		#endregion Defs

		#region Contsts

		/// <summary>
		/// "Der Vorgang wurde abgebrochen, da die Auswahl eine oder 
		/// mehrere Seiten mit Anmerkungen enthält."
		/// </summary>
		internal static string sAnnoWarning =
			"Der Vorgang wurde abgebrochen, da die Auswahl eine oder " +
			"\nmehrere Seiten mit Anmerkungen enthält.";
		/// <summary>
		/// Die Meldung, wenn die Thumbnails nicht aufgebaut werden konnten.
		/// </summary>
		public static string sErrMsgByBuild = "Ein unerwarteter Fehler beim Aufbau vom Sicht der Dokumentenstapel.";
		/// <summary>
		/// Display texts for the colour conversion choices: none, bitonal and grayscale.
		/// </summary>
		public static string Adjust_ColorType_None = "Keine Konvertierung";
		public static string Adjust_ColorType_Monochrom = "Bitonal";
		public static string Adjust_ColorType_Grayscale = "Graustufen";
		public static string AddButtonStandardSuffix = "Standard";
		#endregion Contsts

		#region Data Functions

		#region SendStackToJobs

		/// <summary>
		/// Runs in three phases. It moves the selected documents into a fresh JOB folder, hands
		/// that folder to the system stack, and then submits a JobData to the WCF job server. Every
		/// failure path after the folder has left the stack puts it back.
		/// </summary>
		private void SendDocumentsAsJobs(Dralalio.Common.Dlg.JobStartDlg dlgJobStart)
		{
			// Daten der Folder, mit denen das letzte Mal gesendet wurde
			string strFolderGuid = String.Empty;
			// Namensgedächtnis als Josnamenfallback
			string strJobName = string.Empty;

			// Letzten Modus im Kopf für AddFolder wegfaden
			UAManagement.FolderTypes lastMode = UAManagement.FolderTypes.NORMAL;

			#region Dokumente in neuen Ordner kippen

			// Trennungsordner
			Dralalio.UACommonUD.CFolder oSep = null;

			// Ordner erstellen
			Dralalio.UACommonUD.CFolder newFolder =
				new Dralalio.UACommonUD.CFolder
				(null, "Job", _stapel.Guid, 1, _stapel, base.Context.Modul);
			// Type and ARO are set before SaveToDB, so the stored folder record already carries
			// them.
			newFolder.FolderType = UAManagement.FolderTypes.JOB;
			newFolder.ARO = _stapel.ARO;
			newFolder.SaveToDB();

			// Array, das die Ids enthält
			List<string> strDocs = new List<string>();


			// Daten für zweites Transferdatum
			strJobName = newFolder.Name;
			// The restore paths use lastMode to turn the folder back into an ordinary folder.
			lastMode = UAManagement.FolderTypes.NORMAL;
			oSep = newFolder;

			// Only the node keys reach strDocs; their order follows the enumeration order of the
			// dictionary's values.
			foreach (UltraTreeNode cn in m_dicSelectedDocumentsExtra.Values)
			{
				// Dokument holen
				UACommonUD.CCapUDDocument cudDoc = _StackManager.GetDocumentFromID(cn.Key);

				// Alten Ordner holen
				UACommonUD.CFolder cOldFolder =
					_StackManager.GetFolderFromID(cudDoc.Parent.Guid);

				// In Array mit Docs die ID aufnehmen
				strDocs.Add(cn.Key);
			}

			// Ordner an Stapel hängen
			_stapel.BeginUpdate();
			_stapel.AddFolder(newFolder, -1);

			// Docs Verschieben
			_StackManager.BeginUpdate();
			// Moves all collected document IDs into the new folder in a single call, inside the
			// BeginUpdate brackets of both the stack and the manager.
			_StackManager.SwapFolderToFolder(strDocs.ToArray(), newFolder.Guid, 1);

			// Aktueller Ordner übergeben für Sendung
			strFolderGuid = newFolder.Guid;

			// The GUID of this system stack becomes the folder's new parent in the Edit call
			// below.
			UACommonUD.CSystemStackManager smSys =
				new UACommonUD.CSystemStackManager(base.Context.SystemContext, "5973916284575656", base.Modul);

			// Messages are suppressed only around this Edit. The Edit reparents the folder to the
			// system stack, renames it to the dialog's description, keeps its position and keeps
			// the JOB type.
			newFolder.SuspressMessage = true;
			newFolder.Edit
			(smSys.GetSystemStackGuid(),
			 dlgJobStart.Beschreibung,
			 newFolder.Pos,
			 UAManagement.FolderTypes.JOB);
			newFolder.SuspressMessage = false;

			// Neuen Ordner dem Stapel entnehmen
			if (_stapel.ItemCollection.Contains(newFolder))
			{
				// The folder now belongs to the system stack, so it is taken out of the local
				// collection and the stack view no longer lists it.
				_stapel.RemoveFromCollection(newFolder);
			}

			// Stapel an DB für korrekte Indizierung schicken
			_stapel.Update();

			// Stapel schließen
			_StackManager.EndUpdate();
			// The EndUpdate calls close in reverse order of their BeginUpdate calls, and only
			// after Update has written the stack.
			_stapel.EndUpdate();

			// Neues ActiveStapel New 3
			if (_stapel.ItemCollection.Count > 0)
			{
				// The first remaining item becomes the active folder; it is cast with as to
				// CFolder.
				_StackManager.ActiveFolderUid = (_stapel.ItemCollection[0] as UACommonUD.CFolder).Guid;
			}
			else
			{
				// With no items left, the active page is cleared instead.
				_StackManager.ActivePageUid = String.Empty;
			}

			#endregion

			#region Absenden an WF

			// Daten an SendStack übergeben
			UAServiceLib.JobData uji = new UAServiceLib.JobData();

			// NAdressatArt selects the kind and the name: group and BBS user give Person, FIREMA
			// gives Gruppe. Any other value leaves adr at its defaults.
			common_cs.UA_Adressat adr = new common_cs.UA_Adressat();

			switch (dlgJobStart.NAdressatArt)
			{
				case (int)Dralalio.Common.Dlg.JobStartDlg.ADRESSAT_GRP.ADRESSAT_GROUP:
					adr.Art = common_cs.ADRESSAT_ART.Person;
					adr.strName = dlgJobStart.Adressat.Name;
					break;
				case (int)Dralalio.Common.Dlg.JobStartDlg.ADRESSAT_GRP.ADRESSAT_BBSUSER:
					adr.Art = common_cs.ADRESSAT_ART.Person;
					adr.strName = dlgJobStart.StrAdressatName;
					break;

				case (int)Dralalio.Common.Dlg.JobStartDlg.ADRESSAT_GRP.ADRESSAT_FIREMA:
					adr.Art = common_cs.ADRESSAT_ART.Gruppe;
					adr.strName = dlgJobStart.StrAdressatName;
					break;
			}

			// The mandant number is sent as a string, and the sender is the current user's
			// Kuerzel.
			uji.Adressat = adr;
			uji.StrMandant = dlgJobStart.NMndNr.ToString();
			uji.StrAbsender = base.Context.UserContext.Data.StrKuerzel;
			uji.StrNextWorkFlow = dlgJobStart.StrWorkflowName;
			uji.StrBeschreibung = dlgJobStart.Beschreibung;

			uji.StrUsername = base.Context.UserContext.Data.StrUserName;
			uji.BetriebNr = Context.MandantContext.Data.GlbBetriebNr;
			uji.Kanzlei = Context.MandantContext.Data.Kanzlei;

			// Mode

			switch (dlgJobStart.ActiveJobTab)
			{
				// The active tab sets WFModul: UA gives 1, REST gives 2, and any unlisted tab
				// gives 8. CASA does not set WFModul here.
				case Dralalio.Common.Dlg.JobStartDlg.JOBTABS.UA:
					uji.WFModul = 1;
					break;

				case Dralalio.Common.Dlg.JobStartDlg.JOBTABS.REST:
					uji.WFModul = 2;
					break;

				case Dralalio.Common.Dlg.JobStartDlg.JOBTABS.CASA:
					break;

				default:
					uji.WFModul = 8;
					break;
			}

			// This switch reads dlgJobStart.Adressat.Art, not the adr.Art built above. For Person,
			// the recipient is set only when the user lookup succeeds without an error; otherwise
			// StrEmfaenger stays unset.
			switch (dlgJobStart.Adressat.Art)
			{
				// "Neue Nachricht"
				case common_cs.ADRESSAT_ART.Person:
					// Empfänger eintragen, wenn eine benutzerinterne Nachricht ist.
					using (OdbcConnection cn =
						new OdbcConnection(_StackManager.SystemContext.Data.DBContext.ConnStrUD))
					{
						// The connection is opened for this lookup only, and the using block
						// disposes it.
						cn.Open();
						UAManagement.FENSAREX.UserInfo currUserInf =
							UAManagement.FENSAREX.User.GetById(dlgJobStart.StrAdressatName, cn);
						if (currUserInf != null && currUserInf.Error == null)
						{
							uji.StrEmfaenger = currUserInf.NAME;
						}
					}
					break;
				case common_cs.ADRESSAT_ART.Gruppe:
					uji.StrEmfaenger = dlgJobStart.StrAdressatName;
					break;
				default:
					uji.StrEmfaenger = base.Context.UserContext.Data.StrUserName;
					break;
			}

			uji.StrFolderGuid = strFolderGuid;

			// ContainsXRechnung is true only when the stack type's integer value is 1024. PK_NR is
			// copied only when that value is 512.
			uji.ContainsXRechnung = ((int)_stapel.StackType == 1024);

			if ((int)_stapel.StackType == 512)
			{
				uji.PK_NR = _stapel.PK_NR;
			}


			#region wcfEX Aufruf

			// Context und Manager holen
			// JobData als Klasse wird geschickt um erweiterbar zu sein
			Dralalio.UACommonUD.UAWCF wcfEX = null;

			// Session via udbr holen
			wcfEX =
			  new Dralalio.UACommonUD.UAWCF(Dralalio.UACommonUD.UAWCF.GetServerInfo
				(base.Context.SystemContext.Data.DBContext.ConnStrUD,
					UAManagement.Server.WCFServerType.WCFJobServer,
					base.Context.SystemContext.Data.DBContext.DbType));

			// The try covers the availability checks, the DoJob call and the handling of its
			// result. Each failure branch restores the folder in the same way.
			try
			{
				// If the server is unreachable or shutting down, the code throws. The general
				// catch at the end shows the message and restores the folder.
				if (!wcfEX.IsAlive)
					throw new Exception("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");
				if (wcfEX.IsShutDown == true)
					throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");

				// HIER WERDEN DIE DATEIEN PER WCF AN DEN JOBSTARTER GESENDET UND EINGETRAGEN, MIT FEHLERRÜCKGABE
				// JobData muss als Contracttype rein.
				string retVal = wcfEX.DoJob(uji);
				wcfEX.Disconnect();

				// A null or empty return value counts as a failed send.
				if (String.IsNullOrEmpty(retVal))
				{
					MessageBox.Show(String.Format("Fehler beim Senden des Jobs."), "Job", MessageBoxButtons.OK);

					// Kopf zurück in Ordner
					newFolder.Edit
							(_stapel.Guid,
							strJobName,
							_stapel.ItemCollection.Count + 1,
							lastMode);

					// Edit has put the folder back under _stapel at position Count + 1, which
					// appends it; for example, with 3 items left it lands at position 4. Reload
					// refreshes the stack so the folder shows again.
					_stapel.Reload();

					// Aktueller Ordner
					_StackManager.ActiveFolderUid = newFolder.Guid;
				}
				else
				{
					{
						// Ausgabe der versendeten Dokumente und Seiten
						int docCounter = 0;
						int pageCounter = 0;

						// Counts the pages by summing the item counts of the folder's documents.
						// For example, documents with 3 and 2 pages give "5 Seite(n) gesendet.".
						foreach (var doc in newFolder.ItemCollection)
						{
							docCounter++;
							pageCounter += (doc as UACommonUD.CDocument).ItemCollection.Count;
						}

						MessageBox.Show($"{pageCounter} Seite(n) gesendet.", "Job", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch (FaultException<common_cs.WFFaults.DatabaseFault> dbEx)
			{
				// Fehler in DB
				MessageBox.Show(dbEx.Reason.ToString(), "Job starten : DatabaseFault", MessageBoxButtons.OK, MessageBoxIcon.Hand);

				// Kopf zurück in Ordner
				newFolder.Edit
						(_stapel.Guid,
						strJobName,
						_stapel.ItemCollection.Count + 1,
						lastMode);

				// Typed WCF database faults show their Reason and then get the same restore as a
				// failed send.
				_stapel.Reload();

				// Aktueller Ordner
				_StackManager.ActiveFolderUid = newFolder.Guid;
			}
			catch (FaultException<common_cs.WFFaults.XMLFault> xmlEx)
			{
				// Fehler in XML
				MessageBox.Show(xmlEx.Reason.ToString(), "Job starten : XMLFault", MessageBoxButtons.OK, MessageBoxIcon.Hand);

				// Kopf zurück in Ordner
				newFolder.Edit
						(_stapel.Guid,
						strJobName,
						_stapel.ItemCollection.Count + 1,
						lastMode);

				// XML faults are handled like database faults; only the dialog title differs.
				_stapel.Reload();

				// Aktueller Ordner
				_StackManager.ActiveFolderUid = newFolder.Guid;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Hand);

				// Kopf zurück in Ordner
				newFolder.Edit
						(_stapel.Guid,
						strJobName,
						_stapel.ItemCollection.Count + 1,
						lastMode);

				// Catches every other exception, including the two thrown by the availability
				// checks.
				_stapel.Reload();

				// Aktueller Ordner
				_StackManager.ActiveFolderUid = newFolder.Guid;
			}

			#endregion

			#endregion

		}



		#endregion SendStackToJobs
		#endregion Data Functions

		#region Events

		/// <summary>
		/// Builds and shows the properties dialog for the node type under the context menu. The
		/// local _StackManager, taken from the stack's parent, serves the Stack and Folder cases.
		/// The Document and Page cases use the field of the same name through this.
		/// </summary>
		private void tsmi_Properties_Click(object sender, System.EventArgs e)
		{
			UACommonUD.CStackManager _StackManager = _stapel.Parent as UACommonUD.CStackManager;

			if (m_cmsTreeOpenningNode != null)
			{
				// Created unopened. Only the Document branch opens it, and only when it needs a
				// user lookup; the finally block disposes it in every case.
				OdbcConnection cn = new OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD);
				try
				{
					// For NONE nothing is shown.
					UAContainerType nEventNodeType = (m_cmsTreeOpenningNode as IEventNode).EventNodeType;
					switch (nEventNodeType)
					{
						case UAContainerType.NONE:
							break;
						case UAContainerType.Stack:
							{
								//Eigenschaften anzeigen -> StapelNode
								DlgPropertiesStapel oDlg = new DlgPropertiesStapel();

								// All counters for the stack dialog come straight from the stack
								// object.
								oDlg.PropUId = _stapel.Guid;
								oDlg.PropName = _stapel.Name;
								oDlg.PropAuthor = common_cs.CHelpers.GetCombinedUserString(_stapel.Ersteller, cn);
								oDlg.PropDateTime = _stapel.ModifyDate.ToString();
								oDlg.PropMappenCounter = _stapel.CountFolder;
								oDlg.PropHeftCounter = _stapel.CountDocuments;
								oDlg.PropPageCounter = _stapel.CountPages;
								oDlg.PropTyp = _stapel.StackTypeDescription;
								oDlg.ShowDialog();
							}
							break;
						case UAContainerType.Folder:
							{
								//Eigenschaften anzeigen -> FolderNode
								FolderNode folderNode = (m_cmsTreeOpenningNode as FolderNode);
								// The folder is looked up by the node key. The Heft counter comes
								// from the folder's item count, while the page counter comes from
								// FolderNode.DocCount.
								UACommonUD.CFolder folder = _StackManager.GetFolderFromID(m_cmsTreeOpenningNode.Key);

								DlgPropertiesMappe oDlg = new DlgPropertiesMappe();

								oDlg.PropUId = folder.Guid;
								oDlg.PropName = folder.Name;
								oDlg.PropAuthor = common_cs.CHelpers.GetCombinedUserString(folder.Ersteller, cn);
								oDlg.PropDateTime = folder.ModifyDate.ToString();
								oDlg.PropHeftCounter = folder.ItemCollection.Count;
								oDlg.PropPageCounter = folderNode.DocCount;
								oDlg.PropInfo = folder.INFO ?? "";
								oDlg.ShowDialog();
							}
							break;
						case UAContainerType.Document:
							{
								//Eigenschaften anzeigen -> HeftNode
								UACommonUD.CCapUDDocument doc =
									_StackManager.GetDocumentFromID(m_cmsTreeOpenningNode.Key);

								DlgPropertiesHeft oDlg = new DlgPropertiesHeft(this._StackManager.SystemContext);

								oDlg.PropUId = doc.Guid;
								oDlg.PropName = doc.Name;
								oDlg.PropDateTime = doc.ModifyDate.ToString();

								// For a non-blank creator, the connection is opened if needed and
								// the user is looked up. The author is set only when that lookup
								// returns a user without an error. A blank creator is passed
								// through unchanged.
								if (!string.IsNullOrWhiteSpace(doc.Ersteller))
								{
									if (cn.State != ConnectionState.Open)
									{
										cn.Open();
									}

									UAManagement.FENSAREX.UserInfo currUserInf =
										UAManagement.FENSAREX.User.GetById(doc.Ersteller, cn);
									if (currUserInf != null && currUserInf.Error == null)
									{
										oDlg.PropAuthor = currUserInf.CombinedUserString;
									}
								}
								else
								{
									oDlg.PropAuthor = doc.Ersteller;
								}

								oDlg.PropDocCounter = doc.ItemCollection.Count;

								oDlg.PropLockedStat = (int)doc.GesperrtStatus;
								oDlg.PropArchivStat = (int)doc.ArchivStatus;
								oDlg.PropArchivID = doc.ArchivID;
								oDlg.PropWFHasUserNote = doc.WF_HAS_USERNOTE;

								// Maps the export state to two flags: FIBU gives 1/0, DMS gives
								// 0/1, and both give 1/1. NONE and NOT_EXPORTED give 0/0; any
								// other state leaves both flags untouched.
								switch (doc.ExportStatus)
								{
									case UACommonUD.ExportingState.NONE:
									case UACommonUD.ExportingState.NOT_EXPORTED:
										oDlg.PropExportFibuStat = 0;
										oDlg.PropExportDMSStat = 0;
										break;
									case UACommonUD.ExportingState.FIBU_EXPORTED:
										oDlg.PropExportFibuStat = 1;
										oDlg.PropExportDMSStat = 0;
										break;
									case UACommonUD.ExportingState.DMS_EXPORTED:
										oDlg.PropExportFibuStat = 0;
										oDlg.PropExportDMSStat = 1;
										break;
									case UACommonUD.ExportingState.DMS_FIBU_EXPORTED:
										oDlg.PropExportFibuStat = 1;
										oDlg.PropExportDMSStat = 1;
										break;
								}

								oDlg.ShowDialog();
							}
							break;
						case UAContainerType.Page:
							{
								//Eigenschaften anzeigen -> PageNode                                
								PageNode pageNode = (m_cmsTreeOpenningNode as PageNode);
								// If the page ID is not found, no dialog is shown.
								UACommonUD.CPage page = this._StackManager.GetPageFromID(pageNode.Key);
								if (page != null)
								{
									var oDlg = new DlgPropertiesDoc(base.Context.UserContext);

									oDlg.PropPageUId = page.Data.SYS_ID;
									oDlg.PropUId = page.DocFile.Data.SYS_ID;
									oDlg.PropName = page.DocFile.Data.DATEINAME;
									oDlg.PropTyp = page.DocFile.Data.EXTENSION;
									// Shown as the node's SizeKB value followed by " KB".
									oDlg.PropSize = pageNode.SizeKB + " KB";
									oDlg.PropDateTime = page.DocFile.Data.ERSTELLT.ToString();
									oDlg.PropAnnoUId = pageNode.AnnoFileUId;
									oDlg.PropTxtUId = pageNode.FullTextFileUId;
									oDlg.OriginId = page.Data.ORGINAL;
									oDlg.PropAuthor =
										common_cs.CHelpers.GetCombinedUserString(page.DocFile.Data.ERSTELLER, cn);

									oDlg.ShowDialog();
								}
							}
							break;
					}
				}
				finally
				{
					// Disposal runs whether or not a dialog was shown or an exception escaped.
					if (cn != null)
					{
						cn.Dispose();
					}
				}
			}
		}

		#endregion Events

		#region Properties

		#region HelpClasses

		/// <summary>
		/// Carries document IDs together with an empty-node reference, its optional visible
		/// position and its folder node. The ID list is created in the constructor, so a new
		/// instance starts with an empty list rather than null.
		/// </summary>
		private class RetSelect4SendAsWithWarningCheck
		{
			public RetSelect4SendAsWithWarningCheck()
			{
				this.StrlDocIDs = new List<string>();
			}

			public List<string> StrlDocIDs { get; set; }

			public UltraTreeNode UtnOneOfEmpty { get; set; }
			public int? UtnOneOfEmptyVisiblePosition { get; set; }
			/// <summary>
			/// Only code in the same assembly can assign this.
			/// </summary>
			public UltraTreeNode UtnOneOfEmptyFolder { get; internal set; }
		}

		#endregion HelpClasses
		#endregion Properties
	}
	#endregion UAThmb
}
