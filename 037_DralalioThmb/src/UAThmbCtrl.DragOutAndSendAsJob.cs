/*
 * Takes files dropped from outside onto the thumbnail tree, and turns selected documents or
 * folders into jobs for a job server. A drop reads the highlighted node and drop position from the
 * tree's draw filter. It adds the files to the stack, to a folder, or to a writable document, and
 * may then remove blank pages. Sending starts from SelectedDocsAsJobSenden or the menu item, and
 * both call JobSenden. JobSenden validates the selection, checks the server and the licence, and
 * shows JobStartDlg before dispatching to SendFoldesrAsJobs or SendDocumentsAsJobs. The selection
 * dictionaries m_dicSelectedFolderExtra, m_dicSelectedDocumentsExtra and
 * m_dicSelectedDocsExtraReadOnly are shared state that these methods read and, in one case,
 * extend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using common_cs.WFFaults;
using Infragistics.Win.UltraWinTree;
using Dralalio.Common;
using Dralalio.Common.Dlg;
using Dralalio.UACommonUD;
using UAManagement;
using UAManagement.Server;
using UAManagement.FENSAREX;
using System.Data.Odbc;
using Dralalio.UAServiceLib;
using System.ServiceModel;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, IDocumentIDsSelectable, IUAThmbCtrl
    {
        #region verschieben innerhalb des Hauptfenster
        private void DragdropOutside(DragEventArgs e)
        {
            // The drop target is whatever node the draw filter last highlighted; with no
            // highlighted node, or with no file-drop data, nothing is added, but the drag flag is
            // still reset below.
            UltraTreeNode uTN = UltraTree_DropHightLight_DrawFilter.DropHightLightNode;
            if (uTN != null && e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // FileDrop data arrives as a string array of paths; it is copied into a List
                // because the AddFile overloads take lists.
                string[] strFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                List<string> lstFiles = new List<string>();
                foreach (string strFile in strFiles)
                    lstFiles.Add(strFile);

                // Only a drop directly on a node does anything; above, below, combined and None
                // positions all fall through to the empty case.
                DropLinePositionEnum dropHightlightPos = UltraTree_DropHightLight_DrawFilter.DropLinePosition;
                switch (dropHightlightPos)
                {
                    case DropLinePositionEnum.OnNode:
                        {
                            // Node types other than stack, folder and document are ignored by the
                            // default branch.
                            switch ((uTN as IEventNode).EventNodeType)
                            {
                                case UAContainerType.Stack:
                                    _stapel.AddFile(lstFiles);
                                    break;
                                case UAContainerType.Folder:
                                    {
                                        // The folder is resolved from the tree node key through
                                        // the stack's parent manager; lstexception is passed by
                                        // ref and not read afterwards.
                                        CFolder cFolder = (_stapel.Parent as CStackManager).GetFolderFromID(uTN.Key);
                                        List<string> lstexception = new List<string>();
                                        _stapel.AddFile(lstFiles, cFolder, ref lstexception);

                                        break;
                                    }
                                case UAContainerType.Document:
                                    {
                                        CCapUDDocument cDocument = (_stapel.Parent as CStackManager).GetDocumentFromID(uTN.Key);
                                        // Files are added only when the document is neither
                                        // ReadOnly nor DOCFIX; lstErrors starts as null and is not
                                        // inspected.
                                        if (!cDocument.ReadOnly && !cDocument.DOCFIX)
                                            { List<string> lstErrors = null; cDocument.AddFile(lstFiles, true, ref lstErrors, base.Context.SystemContext.Resources.UAPasswdDialog); }

                                        // The blank-page filter setting comes from mandant data in
                                        // UD and from user data in UC; in any other module it
                                        // stays false.
                                        bool bFilterImportedFiles = false;
                                        if (this.Modul == UniarchModul.UD)
                                            bFilterImportedFiles = base.Context.MandantContext.Data.UD_FILTER_BEIM_EINLADEN;
                                        else if (this.Modul == UniarchModul.UC)
                                            bFilterImportedFiles = base.Context.UserContext.Data.UC_FILTER_BEIM_EINLADEN;

                                        if (!bFilterImportedFiles)
                                            break;

                                        // This runs whenever filtering is on, including for a
                                        // read-only document whose AddFile call was skipped above.
                                        cDocument.RemoveBlankPages();
                                        break;
                                    }
                                default:
                                    break;
                            }
                            break;
                        }
                    case DropLinePositionEnum.OnNode | DropLinePositionEnum.BelowNode:
                    case DropLinePositionEnum.BelowNode | DropLinePositionEnum.AboveNode:
                    case DropLinePositionEnum.All:
                    case DropLinePositionEnum.None:
                    case DropLinePositionEnum.AboveNode:
                    case DropLinePositionEnum.BelowNode:
                        break;
                }
            }

            // Reset after every drop, whether or not any file was accepted.
            m_bDragOutside = false;
        }
        #endregion

        #region Mapping zum Job

        /// <summary>
        /// Passes Stack, which JobSenden's type switch sends to its default branch and its
        /// "unzulässig" alert.
        /// </summary>
        private void tsmi_JobSenden_Click(object sender, EventArgs e)
        {
            this.JobSenden(UAContainerType.Stack);
        }


        public void SelectedDocsAsJobSenden()
        {
			string strErrorMsg = "In der Auswahl befindet sich mindestens ein Dokument, was nicht versendet werden kann.";

            // A single read-only document anywhere in the selection blocks the whole send.
            if (m_dicSelectedDocsExtraReadOnly.Count != 0)
            {
                MessageBox.Show(strErrorMsg, "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // Collects keys of selected folders that have child nodes; after a successful send,
            // those that then hold zero items are deleted.
            List<string> lstFolderKeysIfEmpty = new List<string>();
            //Ermittelt die Dokumeten des selektierten Ordners
            foreach (var item in m_dicSelectedFolderExtra)
            {
				if (item.Value.HasNodes)
					lstFolderKeysIfEmpty.Add(item.Key);
					
				// Visible children that themselves have nodes are added to
				// m_dicSelectedDocumentsExtra, so selecting a folder extends the shared document
				// selection; ContainsKey prevents duplicate keys.
				foreach (UltraTreeNode utn in item.Value.Nodes)
				{
					if (utn.Visible && utn.HasNodes && !m_dicSelectedDocumentsExtra.ContainsKey(utn.Key))
						m_dicSelectedDocumentsExtra.Add(utn.Key, utn);
                }
			}

			// With no documents selected, the active document is the fallback, provided it has a
			// visible tree node and is writable.
			if (m_dicSelectedDocumentsExtra.Count == 0)
			{
				bool bLocalError = false;
				if (!string.IsNullOrEmpty(_StackManager.ActiveDocumentUid))
				{
					UltraTreeNode utn = ThmbTree.GetNodeByKey(_StackManager.ActiveDocumentUid);
					if (utn != null && utn.Visible)
					{					 
						if (!(utn as DocumentNode).ReadOnly)
						{					 
							// The node is marked selected before sending it as a Document job.
							utn.Selected = true;
							this.JobSenden(UAContainerType.Document);
						}
						else
						{
							MessageBox.Show(strErrorMsg, "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
					else
						bLocalError = true;
				}
				else
					bLocalError = true;

				if(bLocalError)
				{
					MessageBox.Show("Keine Heftung ausgewählt.", "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			else
			{
				//Prüfung ob nur beschreibbare ausgewählt sind, wenn das der Fall ist wird sicher etwas geschickt andernfalls nicht 
				bool bCanBeSend = true;
				// Stops at the first read-only node; one such node cancels sending for all of
				// them.
				foreach (var item in m_dicSelectedDocumentsExtra)
				{
                    DocumentNode docNode = item.Value as DocumentNode;
                    if (docNode.ReadOnly)
                    {
                        bCanBeSend = false;
                        break;
                    }
                }

				if (bCanBeSend)
				{
					this.JobSenden(UAContainerType.Document);

					//Wenn wir mehr als einen leeren Ordner löschen müssen,
					//dann muss man das SmartStack auch aktualisieren.
					//Da wir schon einmal im Job gelandet sind, werden die Ordner gelöscht.
					if (lstFolderKeysIfEmpty.Count > 0)
					{
						// BeginUpdate and EndUpdate bracket the deletions, and Update afterwards
						// refreshes the stack view.
						_stapel.BeginUpdate();
						foreach (var item in lstFolderKeysIfEmpty)
						{
							CFolder cFolder = _StackManager.GetFolderFromID(item);
							// Only folders that ended up empty are deleted; one that still holds
							// items stays.
							if (cFolder.ItemCollection.Count == 0)
								_StackManager.DeleteFolderFromID(item);
						}
						_stapel.EndUpdate();
						_stapel.Update();
					}
				}
				else
				{
					MessageBox.Show(strErrorMsg, "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
		}

		private void JobSenden(UAContainerType nodeType)
		{
			// Any failed pre-check aborts silently here; CheckBeforDocProcessing is expected to
			// report its own reason.
			if (!this.CheckBeforDocProcessing(nodeType))
				return;

			string strRes = "JobServer";
			string strCheckAlert = string.Empty;
            // Folder needs at least one selected folder and Document needs at least one selected
            // document; every other type produces an alert.
            switch (nodeType)
			{
				case UAContainerType.Folder:
					if (m_dicSelectedFolderExtra.Count == 0)
						strCheckAlert = "Der Auswahl enthält keine Mappe(n).";
					break;
				case UAContainerType.Document:
					if (m_dicSelectedDocumentsExtra.Count == 0)
						strCheckAlert = "Der Auswahl enthält kein(e) Dokument(e).";
					break;
				default:
					strCheckAlert = "Der Auswahl ist unzulässig.";
					break;
			}

			if (!string.IsNullOrEmpty(strCheckAlert))
			{
                MessageBox.Show(strCheckAlert, strRes, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

            List<string> strlDocIDsToUse = new List<string>();
            UltraTreeNode utnOneOfEmpty = null;
            int? utnOneOfEmptyVisiblePosition = 999;
			// The helper returns the document IDs to use plus the first empty node it met; the 999
			// set above is always overwritten here.
			var retVal = this.GetSelect4SendAsWithWarningCheck(nodeType);	
			utnOneOfEmpty = retVal.UtnOneOfEmpty;
			utnOneOfEmptyVisiblePosition = retVal.UtnOneOfEmptyVisiblePosition;
			strlDocIDsToUse = retVal.StrlDocIDs;

            // An empty document aborts the whole job after the warning, even if other documents
            // are valid.
            if (utnOneOfEmpty != null)
            {
                this.ShowWarnig4Job_EmptyDoc(utnOneOfEmpty, utnOneOfEmptyVisiblePosition);
                return;
            }


            if (strlDocIDsToUse == null || strlDocIDsToUse.Count == 0)
            {
				this.ShowNoDocMsg(strRes);
                return;
            }

			// Server details are looked up through the UD connection string and database type.
			ServerInfo srvInfo = UAWCF.GetServerInfo(_StackManager.SystemContext.Data.DBContext.ConnStrUD, WCFServerType.WCFJobServer, _StackManager.SystemContext.Data.DBContext.DbType);
			IServiceUA client = UAWCF.GetJobServerClient(srvInfo, out string errMsg);
			// A non-blank errMsg means no usable client; the method returns before any server
			// call.
			if (!string.IsNullOrWhiteSpace(errMsg))
			{
				MessageBox.Show("Es ist ein Problem beim Erstellen des JobServer-Clients aufgetreten: " + errMsg, "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Communication errors from IsShuttingDown are caught and shown as a generic
			// server-access message.
			try
			{
				if (client.IsShuttingDown())
				{
					MessageBox.Show("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.", "JobServer", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Es ist ein Problem beim Zugriff auf den Server aufgetreten.", "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}


			UAWCF wcf = new UAWCF(srvInfo);

			// Only the UD module checks the licence, and only an explicit false Result blocks; a
			// null result or one carrying Error lets the send continue.
			if (base.Context.Modul == UniarchModul.UD)
			{
				var result = wcf.CanMandantSendJobs(base.Context.MandantContext.Data.MandantNr, base.Context.MandantContext.Data.Kanzlei);
				if (result != null)
				{
					if (result.Error == null)
					{
						if (result.Result == false)
						{
							MessageBox.Show("Für diesen Mandanten ist keine JobServer Lizenz zugeordnet.", "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
				}
			}

			wcf.Disconnect();


			JobStartDlg frmDlg = null;
            try
            {
                // Constructing the dialog can throw, which is reported like a server-access
                // problem.
                frmDlg = new JobStartDlg(base.Context.SystemContext, base.Context.UserContext, base.Context.MandantContext, base.Context.Modul, true);
            }
            catch (Exception)
            {
                MessageBox.Show("Es ist ein Problem beim Zugriff auf den Server aufgetreten.", "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

			//Nur TIF-Dateien erlaubt, sonst Job.Art = E-Mail.
			bool bAllTifs = true;
			// In UC, any page whose extension is not TIF or TIFF, compared case-insensitively,
			// disables the UA tab and activates REST. For example, pages ".tif" and "pdf" yield
			// "PDF" for the second, so bAllTifs becomes false.
			if (_StackManager.Modul == UniarchModul.UC)
			{
				switch (nodeType)
				{
					case UAContainerType.Folder:
						foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
						{
							CFolder folder = _StackManager.GetFolderFromID(utn.Key);
							foreach (CCapUDDocument capUDDocument in folder.ItemCollection)
							{
								foreach (CPage page in capUDDocument.ItemCollection)
								{
									if (!page.DocFile.Data.EXTENSION.ToUpper().Equals("TIF") && !page.DocFile.Data.EXTENSION.ToUpper().Equals("TIFF"))
									{
										bAllTifs = false;
										// This break leaves only the page loop; the outer loops
										// keep running, but the flag stays false.
										break;
									}
								}
							}
						}
						break;
					case UAContainerType.Document:
						foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
						{
							CCapUDDocument capUDDocument = _StackManager.GetDocumentFromID(utn.Key);
							foreach (CPage page in capUDDocument.ItemCollection)
							{
								if (!page.DocFile.Data.EXTENSION.ToUpper().Equals("TIF") && !page.DocFile.Data.EXTENSION.ToUpper().Equals("TIFF"))
								{
									bAllTifs = false;
									break;
								}
							}
						}
						break;
				}

				if (!bAllTifs)
				{
					frmDlg.DisableJobTab = JobStartDlg.JOBTABS.UA;
					frmDlg.ActiveJobTab = JobStartDlg.JOBTABS.REST;
				}
			}

			// Nothing is sent unless the dialog closes with OK.
			if (frmDlg.ShowDialog() == DialogResult.OK)
			{
				switch (nodeType)
				{
					case UAContainerType.Folder:
						{
							SendFoldesrAsJobs(frmDlg);
							break;
						}
					case UAContainerType.Document:
						{
							SendDocumentsAsJobs(frmDlg);
							break;
						}
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Each selected folder becomes its own job. The folder is first moved into the system
		/// stack as a JOB folder named after the description. On any failure it is moved back to
		/// the end of the current stack and made active.
		/// </summary>
		private void SendFoldesrAsJobs(JobStartDlg jobStartDlg)
		{
			string strNode = string.Empty;

			//Die ausgewählten Mappen mandantieren.
			List<string> lstFolderKeysIfEmpty = new List<string>();
			if (m_dicSelectedFolderExtra.Count > 0)
			{
				//Merke uns die Schlüssel zum Löschen, falls die Einträge leer sind, und wir was verschieben müssen.
				lstFolderKeysIfEmpty = m_dicSelectedFolderExtra.Keys.ToList();

				_stapel.BeginUpdate();
				// iFoldersCount is incremented once per document in each successfully sent folder,
				// and iSeitenCount sums their pages; only the page count is reported.
				int iFoldersCount = 0, iSeitenCount = 0;
				foreach (var item in m_dicSelectedFolderExtra)
				{
					string folderName = string.Empty;
					FolderTypes folderTypes = FolderTypes.NORMAL;
					CFolder cFolder=null;
					if (!string.IsNullOrEmpty(item.Key))
					{
						cFolder = _StackManager.GetFolderFromID(item.Key);
						// An empty folder is skipped: it is not moved and no job is sent for it.
						if (cFolder.ItemCollection.Count == 0)
							continue;
						
						// Name and type are kept so the folder can be restored if sending fails.
						folderName = cFolder.Name;
						folderTypes = cFolder.FolderType;
						if (cFolder != null)
						{
							strNode = cFolder.Guid;

							CSystemStackManager csysManager = new CSystemStackManager(base.Context.SystemContext, "5973916284575656", Modul);
							cFolder.SuspressMessage = true;
							// Edit reassigns the folder to the system stack GUID, uses the job
							// description as its name, keeps its position and sets the JOB type;
							// SuspressMessage is set only around this call.
							cFolder.Edit(csysManager.GetSystemStackGuid(), jobStartDlg.Beschreibung, cFolder.Pos, FolderTypes.JOB);
							cFolder.SuspressMessage = false;

							// Removes the folder from the visible stack collection after it has
							// been moved.
							if (_stapel.ItemCollection.Contains(cFolder))
								_stapel.RemoveFromCollection(cFolder);
						}
					}

					JobData job = new JobData();
					UA_Adressat adressat = new UA_Adressat();
					UAWCF wcf = null;

					// Type 1 takes the name from the Adressat object, and types 2 and 3 take it
					// from StrAdressatName; any other value leaves the adressat with only its
					// defaults.
					switch (jobStartDlg.NAdressatArt)
					{
						case 1:
							adressat.Art = ADRESSAT_ART.Person;
							adressat.strName = jobStartDlg.Adressat.Name;
							break;
						case 2:
							adressat.Art = ADRESSAT_ART.Person;
							adressat.strName = jobStartDlg.StrAdressatName;
							break;
						case 3:
							adressat.Art = ADRESSAT_ART.Gruppe;
							adressat.strName = jobStartDlg.StrAdressatName;
							break;
					}

					job.Adressat = adressat;
					job.StrMandant = Convert.ToString(jobStartDlg.NMndNr);
					job.StrAbsender = base.Context.UserContext.Data.StrKuerzel;

					job.StrNextWorkFlow = jobStartDlg.StrWorkflowName; //Name, nicht GUID.
					job.StrBeschreibung = jobStartDlg.Beschreibung;
					job.StrUsername = base.Context.UserContext.Data.StrUserName;

					job.BetriebNr = base.Context.MandantContext.Data.GlbBetriebNr;
					job.Kanzlei = base.Context.MandantContext.Data.Kanzlei;

					// Maps the active tab to WFModul: REST to 2, UA to 1, any unlisted tab to 8;
					// CASA assigns nothing.
					switch (jobStartDlg.ActiveJobTab)
					{
						case JobStartDlg.JOBTABS.REST:
							job.WFModul = 2;
							break;
						case JobStartDlg.JOBTABS.UA:
							job.WFModul = 1;
							break;
						case JobStartDlg.JOBTABS.CASA:
							break;
						default:
							job.WFModul = 8;
							break;
					}

					// For a person, the user is read by StrAdressatName over ODBC, and NAME is
					// used only when found without error; otherwise StrEmfaenger is left unset. A
					// group uses the name directly, and any other kind falls back to the sender's
					// user name.
					switch (jobStartDlg.Adressat.Art)
					{
						case ADRESSAT_ART.Person:
							using (OdbcConnection conn = new OdbcConnection(this._StackManager.SystemContext.Data.DBContext.ConnStrUD))
							{
								conn.Open();
								UserInfo user = User.GetById(jobStartDlg.StrAdressatName, conn);
								if (user != null && user.Error == null)
								{
									job.StrEmfaenger = user.NAME;
								}
							}
							break;
						case ADRESSAT_ART.Gruppe:
							job.StrEmfaenger = jobStartDlg.StrAdressatName;
							break;
						default:
							job.StrEmfaenger = base.Context.UserContext.Data.StrUserName;
							break;
					}

					job.StrFolderGuid = strNode;

					// An XR stack flags the job as containing XRechnung, and a FIXED_PK stack also
					// passes its PK_NR.
					job.ContainsXRechnung = (_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.XR);
					if(_stapel.StackType == UAManagement.Capture.Stapel.StackTypes.FIXED_PK)
						job.PK_NR = _stapel.PK_NR;

					// A fresh proxy is created for every folder and disconnected after DoJob.
					wcf = new UAWCF(UAWCF.GetServerInfo(base.Context.SystemContext.Data.DBContext.ConnStrUD, WCFServerType.WCFJobServer, base.Context.SystemContext.Data.DBContext.DbType));

					try
					{
						// These thrown exceptions reach the generic catch, so the folder is
						// restored exactly as on a fault.
						if (!wcf.IsAlive)
							throw new Exception("Es ist ein Problem beim Zugriff auf den Server aufgetreten.");

						if (wcf.IsShutDown)
							throw new Exception("Der JobServer wird momentan heruntergefahren, bitte versuchen Sie es zu einem späteren Zeitpunkt erneut.");

						string strJobResult = wcf.DoJob(job);
						wcf.Disconnect();

						// An empty result counts as failure. The folder is re-added at position
						// Count+1, for example position 4 in a stack of three folders, then the
						// stack is reloaded and the folder made active.
						if (string.IsNullOrEmpty(strJobResult))
						{
							MessageBox.Show(string.Format("Fehler beim Senden des Jobs."), "Job", MessageBoxButtons.OK);
							cFolder.Edit(_stapel.Guid, folderName, _stapel.ItemCollection.Count + 1, folderTypes);
							_stapel.Reload();
							_StackManager.ActiveFolderUid = cFolder.Guid;
						}
						else
						{
							// Only successful sends contribute to the counts shown at the end.
							foreach (CCapUDDocument doc in cFolder.ItemCollection)
							{
								iFoldersCount++;
								iSeitenCount += doc.ItemCollection.Count;
							}
						}
					}
					catch (FaultException<DatabaseFault> ex)
					{
						MessageBox.Show(ex.Reason.ToString(), "Job starten : DatabaseFault", MessageBoxButtons.OK, MessageBoxIcon.Error);
						cFolder.Edit(_stapel.Guid, folderName, _stapel.ItemCollection.Count + 1, folderTypes);
						_stapel.Reload();
						_StackManager.ActiveFolderUid = cFolder.Guid;
					}
					catch (FaultException<XMLFault> ex)
					{
						MessageBox.Show(ex.Reason.ToString(), "Job starten : XMLFault", MessageBoxButtons.OK, MessageBoxIcon.Error);
						cFolder.Edit(_stapel.Guid, folderName, _stapel.ItemCollection.Count + 1, folderTypes);
						_stapel.Reload();
						_StackManager.ActiveFolderUid = cFolder.Guid;
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message, "Job starten", MessageBoxButtons.OK, MessageBoxIcon.Error);

						// Any other exception restores the folder the same way, as the database and
						// XML faults above do after showing their reason.
						cFolder.Edit(_stapel.Guid, folderName, _stapel.ItemCollection.Count + 1, folderTypes);
						_stapel.Reload();
						_StackManager.ActiveFolderUid = cFolder.Guid;
					}
				}
				// EndUpdate and Update run once after all folders, matching the single BeginUpdate
				// above.
				_stapel.EndUpdate();
				_stapel.Update();

				//Wenn das vor dem Update gemacht wird und der letzte Ordner gefunden wird, dann ist der Heftungspfad des letzten Dokuments leer
				if (lstFolderKeysIfEmpty.Contains(_StackManager.ActiveFolderUid))
				{
					// If a sent folder is still the active one, the first remaining folder becomes
					// active; with no folders left, the active page is cleared.
					if (_stapel.ItemCollection.Count > 0)
						_StackManager.ActiveFolderUid = (_stapel.ItemCollection[0] as CFolder).Guid;
					else
						_StackManager.ActivePageUid = "";
				}

				// Reports pages from successful folders only; with every send failing, this shows
				// "0 Seite(n) gesendet."
				MessageBox.Show(string.Format("{0} Seite(n) gesendet.", iSeitenCount), "Job", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
        }
        #endregion
    }
}
