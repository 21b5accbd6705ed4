/*
 * Fetches jobs and DMS processes (Vorgänge) into the current capture stack and wires the events of
 * the active input mask into this instance. Before anything is fetched, the code checks whether
 * the content holds e-invoices and whether the target stack has the XR type, and it collects a
 * rejection text for each mismatch. A job fetch reassigns the job's folder to the current stack in
 * SYS_MAPPEN, reloads that folder and then deletes the job on the WCF job server. A DMS fetch
 * first compares the sender's client and firm (Mandant, Kanzlei) with the current context and may
 * ask for a client change before it classifies and fetches. Registration of the mask depends on
 * SuccessfullRegistered. Its handlers update documents looked up through _StapelManager and pass
 * the changes on to the document manager and the journals.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using System.Data.Odbc;
using System.IO;

using System.Windows.Forms;

using Dralalio.Viewer.Controls.DocViewer;
using Dralalio.Viewer.Controls.UADocManagerCtrl;

using Dralalio.Bririvan.UDDataUICtrl;
using DralaLioInstances.GUIControl;
using TransferService;
using UniconvertContracts;
using UDInstance;

namespace Dralalio
{
	public partial class UDInstance : CapInstance
	{
#region Private Methoden

#region UniDesJob
		/// <summary>
		/// Returns an empty string when the job may go into targetStack, and a rejection text
		/// otherwise. If the job holds XML files and the target is not XR, the folder is reloaded
		/// and each page file is classified, and the first page that is not UNKNOWN rejects the
		/// job. If the job has no XML files and the target is XR, it is rejected at once. An XML
		/// job with no recognised invoice page, or with a folder that did not reload, passes.
		/// </summary>
		private string CanContinueJobWorkflowProcess(Dralalio.UACommonUD.CStack systemStack, Dralalio.UACommonUD.CStack targetStack,
			string sJobId, string sFolderId, UAManagement.Jobs.JSJobInfo jobInfo, System.Data.Odbc.OdbcConnection con)
		{
			bool bIsXrechnungFolder = Dralalio.UACommon.XRHelper.CheckJob4ContainsXMLFiles(sJobId, con);
			if (bIsXrechnungFolder == true)
			{
				if (targetStack.StackType != UAManagement.Capture.Stapel.StackTypes.XR)
				{
					bool breakLoop = false;
					Dralalio.UACommonUD.CFolder folder = systemStack.ReloadFolderFromDB((sFolderId));
					if (folder != null)
					{
						foreach (Dralalio.UACommonUD.CCapUDDocument document in
							folder.ItemCollection)
						{
							//wenn schon fehler war dann brechweiter raus
							if (breakLoop == true)
							{
								break;
							}
							foreach (Dralalio.UACommonUD.CPage page in
								document.ItemCollection)
							{
								// The invoice type is taken from the page's file on disk, reached
								// through its full path.
								common_cs.CHelpers.XRECHNUNG_TYPE eType = common_cs.CHelpers.GetXInvoiceType(
									page.DocFile.DirectAccess().FullName);
								if (eType != common_cs.CHelpers.XRECHNUNG_TYPE.UNKNOWN)
								{
									// Returns at the first e-invoice page, so the remaining pages
									// are not read.
									return "Job: " + System.IO.Path.GetFileNameWithoutExtension(jobInfo.NEXTWORKFLOW)
										+ "\r\n" +
										"Absender: " + jobInfo.UserId + "\r\n" + "Grund: Job beinhaltet E-Rechnungen " +
										"und kann nur in einen E-Rechnung Stapel abgeholt werden.";
								}
							}
						}
					}
				}
			}
			else
			{
				if (targetStack.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
				{
					return "Job: " + System.IO.Path.GetFileNameWithoutExtension(jobInfo.NEXTWORKFLOW) + "\r\n" +
						"Absender: " + jobInfo.UserId + "\r\n" + "Grund: Job beinhaltet keine E-Rechnungen und " +
						"kann nicht in einen E-Rechnung Stapel abgeholt werden.";
				}
			}
			// An empty string tells the caller that the job may continue.
			return string.Empty;
		}

#region JOB FETCH


		/// <summary>
		/// Moves the fetched job's folder into the current stack and then removes the job from the
		/// WCF job server. If the server is not reachable, it returns before any database change.
		/// Because the folder is moved first, a failed JobDelete leaves the folder in the stack and
		/// only shows the error.
		/// </summary>
		private void JobAbholen(Dralalio.Common.CJobFetchEntryEventArgs e)
		{
			UAManagement.Server.ServerInfo server = Dralalio.UACommonUD.UAWCF.GetServerInfo(_SystemContext.Data.DBContext.ConnStrUD,
				UAManagement.Server.WCFServerType.WCFJobServer, _SystemContext.Data.DBContext.DbType);

			string strHost = string.Empty;
			string strPort = string.Empty;

			if (server.Error == null)
			{
				strHost = server.HOST;
				strPort = server.PORT.ToString();
			}

			// The client is built even when server.Error is set, and the IsAlive check below
			// decides whether to go on.
			Dralalio.UACommonUD.UAWCF wcf = new Dralalio.UACommonUD.UAWCF(server);

			if (wcf.IsAlive == false)
			{
				MessageBox.Show("Fehler beim Zugriff auf den WCF Server.", "Server", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			string currentStackGuid = this._StapelManager.GetCurrentStack().Guid;

			//Aktuellen Stapel in den Jobs erfassen
			OdbcConnection conn = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
			conn.Open();
			// ODBC uses positional "?" parameters, so the order of the AddWithValue calls must
			// match the SQL: stack GUID first, then folder ID. The empty names are not used.
			OdbcCommand cmd = new OdbcCommand("UPDATE SYS_MAPPEN SET STAPEL_ID = ? WHERE ID= ?", conn);
			cmd.Parameters.AddWithValue("", currentStackGuid);
			cmd.Parameters.AddWithValue("", e.FolderGuid);
			cmd.ExecuteNonQuery();
			conn.Close();

			// The reload brings the in-memory stack in line with the row that was just updated, so
			// the moved folder appears in it.
			_StapelManager.GetCurrentStack().ReloadFolderFromDB(e.FolderGuid);

			if (_UADocManager != null)
			{
				_UADocManager.UpdateCurrentStapel();
				// The moved folder becomes the active folder, but only when a document manager
				// exists.
				_StapelManager.ActiveFolderUid = e.FolderGuid;
			}
			try
			{
				// The delete happens after the folder has been moved. If it throws, the error is
				// shown and the method goes on.
				wcf.JobDelete(e.JobId);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Fehler beim Zugriff auf den WCF Server.\n\n" + ex.ToString(), "Server", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			if (_UAJob != null)
			{
				_UAJob.RefreshEntrys();
			}

			wcf.Dispose();
		}

		/// <summary>
		/// Stops the polling timer and detaches the handlers, then sets the field to null so that a
		/// second call does nothing. The workflow events share their handlers with the job events,
		/// so each shared handler is removed twice, once per event.
		/// </summary>
		private void UnregisterUDJob()
		{
			if (_UAJob != null)
			{
				_UAJob.TimerStop();
				_UAJob.JobFetchEntry -= new EventHandler<Dralalio.Common.CJobFetchEntryEventArgs>(_UAJob_JobFetchEntry);
				_UAJob.JobNotifyer -= new EventHandler<Dralalio.Common.CJobNotifyEventArgs>(_UAJob_JobNotifyer);
				_UAJob.JobCountNotifyer -= new EventHandler<Dralalio.Common.CJobCountNotifierEventArgs>(_UAJob_JobCountNotifyer);
				_UAJob.WorkflowFetchEntry -= new EventHandler<Dralalio.Common.CJobFetchEntryEventArgs>(_UAJob_JobFetchEntry);
				_UAJob.WorkflowNotifyer -= new EventHandler<Dralalio.Common.CJobNotifyEventArgs>(_UAJob_JobNotifyer);
				_UAJob.WorkflowCountNotifyer -= new EventHandler<Dralalio.Common.CJobCountNotifierEventArgs>(_UAJob_JobCountNotifyer);
				_UAJob = null;
			}
		}
#endregion

#region DMS Fetch

		/// <summary>
		/// Sets the context on the process component before attaching the fetch, notify and count
		/// handlers.
		/// </summary>
		private void RegisterUDVorgang()
		{
			_UAVorgang.SetContext(Modul, _SystemContext, _UserContext, _MandantenContext);
			_UAVorgang.DmsFetchEntry +=new EventHandler<common_cs.CDmsFetchEntryEventArgs>(_UAVorgang_DmsFetchEntry);
			_UAVorgang.DmsNotifyer += new EventHandler<Dralalio.Common.CVorgangNotifyEventArgs>(_UAVorgang_DmsNotifyer);
			_UAVorgang.DmsCountNotifyer += new EventHandler<Dralalio.Common.CVorgangCountNotifyEventArgs>(_UAVorgang_DmsCountNotifyer);
		}

		/// <summary>
		/// Passes the count notification on unchanged to this instance's own event.
		/// </summary>
		private void _UAVorgang_DmsCountNotifyer(object sender, Dralalio.Common.CVorgangCountNotifyEventArgs e)
		{
			OnDmsCountNotifyer(sender, e);
		}

		/// <summary>
		/// Logs the number of new process IDs to the console and passes the event on.
		/// </summary>
		private void _UAVorgang_DmsNotifyer(object sender, Dralalio.Common.CVorgangNotifyEventArgs e)
		{
			Console.WriteLine(String.Format("Neue Vorgänge Anzahl : {0}", e.VorgangUIds.Count.ToString()));
			OnDmsNotifyer(sender, e);
		}

		/// <summary>
		/// Logs the number of new job IDs to the console and passes the event on as a job
		/// notification.
		/// </summary>
		private void _UAVorgang_JobNotifyer(object sender, Dralalio.Common.CJobNotifyEventArgs e)
		{
			Console.WriteLine(String.Format("Neue Vorgänge Anzahl : {0}", e.JobUIds.Count.ToString()));
			OnJobNotifyer(sender, e);
		}

		/// <summary>
		/// Handles a request to fetch DMS processes into the current stack. Setting e.Cancel
		/// reports failure to the raiser. The first branch handles a current client of -1 or a
		/// client that differs from the sender's, and it may run a client change. The second branch
		/// handles a matching client. Both branches sort the processes into a list to fetch and a
		/// list of rejection texts, and the rejection texts are shown together at the end.
		/// </summary>
		private void _UAVorgang_DmsFetchEntry(object sender, common_cs.CDmsFetchEntryEventArgs e)
		{
			//Firmenwechsel erlaubt ?
			List<UAManagement.Vorgang.VorgangInfo> vorgangInfosForFetching = new List<UAManagement.Vorgang.VorgangInfo>();
			// Holds one text per rejected process. They are joined with blank lines into a single
			// message box at the end.
			List<string> xRechnungVorgangInfosNotForFetching = new List<string>();
			//WICHTIG: abgleich auf -1 wegen dem Sonderfall in den

			//WICHTIG: e.MandNr->Mandant vom versender, nicht vom abholer
			if (_MandantenContext.Data.MandantNr.Equals(-1) || e.MandNr.Equals(_MandantenContext.Data.MandantNr) == false)
			{
				// If the firms differ and either side has firm 0, the fetch is cancelled. For
				// example, current firm 0 with sender firm 5 shows the firm-mode message, and
				// current firm 5 with sender firm 0 shows the client-mode message.
				if (e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei) == false)
				{
					//Sonderfall TLW = über den Status abfragen, ob das Mandantenrepositorie geöffnet ist oder nicht.
					if (_MandantenContext.Data.Kanzlei == 0 || e.Kanzlei == 0)
					{
						if (_MandantenContext.Data.Kanzlei == 0)
						{
							MessageBox.Show("Die Kanzlei konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Kanzleimodus."
											, "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show("Der Mandant konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Mandantenmodus."
											, "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}

						e.Cancel = true;
						return;
					}
				}

				//Überprüfen, was getan werden muss, um den Vorgang zu bekommen
				if (_bAllowMandantChange)
				{
					// A sender firm of 0 means only the client has to change, so the question asks
					// about the client. Otherwise it asks about the firm.
					DialogResult diaR;
					if (e.Kanzlei == 0)
					{
						diaR = MessageBox.Show("Zum Abholen dieses Vorganges muss der Mandant gewechselt werden." +
										   "\n\nWollen Sie den Mandanten wechseln ?", "Vorgang",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					}
					else
					{
						diaR = MessageBox.Show("Zum Abholen dieses Vorganges muss die Kanzlei gewechselt werden." +
										   "\n\nWollen Sie die Kanzlei wechseln ?", "Vorgang",
											   MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					}

					// On "No" nothing is fetched and e.Cancel stays as it was, and the method
					// continues to the common end.
					if (diaR == DialogResult.Yes)
					{
						// A true result returns without setting Cancel and without fetching. On
						// false the code goes on to classify and fetch for the context that is now
						// set.
						if (RequireMandantChange(e.MandNr, e.Kanzlei, e.BetriebNr, CMandantChangeRequiredEventArgs.VersandArt.Vorgang))
						{
							return;
						}
						else
						{
							//Mandantenwechsel erfolgreich ausgeführt.
							//jetzt nur noch den Vorgang abholen und fertig

							Dralalio.UACommonUD.CStack systemStack = _StapelManager.GetCurrentStack();
							// Without a current stack there is no target, so the fetch is
							// cancelled.
							if (systemStack == null)
							{
								MessageBox.Show("Standard Stapel konnte nicht gefunden werden.", "Standard Stapel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
								e.Cancel = true;
								return;
							}
							// In this branch the e-invoice check runs for every process, whatever
							// the user's XRechnungInSeperateStack setting. The using block closes
							// the connection once classification is done.
							using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
							{
								con.Open();
								//Vor dem senden den StackType in der DB gegenchecken
								foreach (UAManagement.Vorgang.VorgangInfo vorgangInfo in e.VorgangsInfos)
								{
									//ist es überhaupt ein XRechnungFolder
									if (Dralalio.UACommon.XRHelper.ContainsXRechnungVorgang(vorgangInfo.VorgangsID, vorgangInfo.FolderID, con, _SystemContext.Data.DBContext.DbType) == true)
									{
										//wenn das Zielverzeichniss auch ein XRechnung-Folder ist dann den folder regulär einfügen
										if (systemStack.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
										{
											vorgangInfosForFetching.Add(vorgangInfo);
										}
										else
										{
											//ansonsten nur den Name und Vorgangsinfo in die Fehlerliste schreiben
											xRechnungVorgangInfosNotForFetching.Add("Vorgang: " + vorgangInfo.Betreff + "\r\n" + "Absender: " + vorgangInfo.Absender + "\r\n" + "Grund: Vorgang beinhaltet E-Rechnung und kann nur in einen E-Rechnung Stapel abgeholt werden.");
										}
									}
									else
									{
										if (systemStack.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
										{
											xRechnungVorgangInfosNotForFetching.Add("Vorgang: " + vorgangInfo.Betreff + "\r\n" + "Absender: " + vorgangInfo.Absender + "\r\n" + "Grund: Vorgang beinhaltet keine E-Rechnungen und kann nicht in einen E-Rechnung Stapel abgeholt werden.");
										}
										else
										{
											vorgangInfosForFetching.Add(vorgangInfo);
										}
									}

								}
							}

							//WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: 
							if (e.MandNr.Equals(_MandantenContext.Data.MandantNr) == false || e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei) == false)
							{
								//ist der Mandant oder die Kanzlei nach dem ganzen nicht das, was wir wollen -> Verkackt -> bush hat irak reloaded -> provozierter Resetbutton -> notnagel...
								e.Cancel = true;
								return;
							}

							// This point is reached only after the context was checked again
							// against the sender's client and firm. FetchDMSEntry returning -2
							// means the target stack failed to initialise. Here Cancel is set, but
							// the lists are still refreshed and the method carries on, unlike the
							// matching-client branch. The array may be empty when every process
							// was rejected.
							if (_StapelManager.GetCurrentStack().FetchDMSEntry(vorgangInfosForFetching.ToArray(), e.Abholer, systemStack.Guid) == -2)
							{
								MessageBox.Show("Fehler beim Initialisieren des Zielstapels.", "Vorgang abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
								e.Cancel = true;
							}

							if (_UAVorgang != null)
							{
								_UAVorgang.RefreshEntrys();
							}
							if (_UADocManager != null)
							{
								//Stapelansicht aktualisieren
								_UADocManager.UpdateCurrentStapel();
							}
						}
					}
				}
				else
				{
					// The user may not change clients, so the fetch is cancelled with a hint to
					// switch first.
					MessageBox.Show("Zum Abholen dieses Vorganges müssen Sie vorher den Mandanten wechseln."
									, "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
					e.Cancel = true;
				}
			}
			else if (e.MandNr.Equals(_MandantenContext.Data.MandantNr))
			{
				//WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: WICHTIG: 
				if ((e.MandNr.Equals(_MandantenContext.Data.MandantNr) && e.Kanzlei.Equals(_MandantenContext.Data.Kanzlei)) == false)
				{
					//Sonderfall TLW = über den Status abfragen, ob das Mandantenrepositorie geöffnet ist oder nicht.
					if (_MandantenContext.Data.Kanzlei == 0 && e.Kanzlei > 0)
					{
						// Reached when the client matches but the firm differs. Current firm 0
						// with a sender firm above 0 asks for firm mode. Any other firm mismatch,
						// for example current 3 and sender 0, asks for client mode.
						MessageBox.Show("Die Kanzlei konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Kanzleimodus."
										, "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
						e.Cancel = true;
						return;
					}
					else
					{
						MessageBox.Show("Der Mandant konnte nicht ausgewählt werden.\nBitte wechseln Sie in den Mandantenmodus."
										, "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
						e.Cancel = true;
						return;
					}
				}

				//Letzter Blickopp zur Überprüfung...
				Dralalio.UACommonUD.CStack systemStack = _StapelManager.GetCurrentStack();
				// This is the same guard as in the client-change branch: no current stack means
				// nothing can be fetched.
				if (systemStack == null)
				{
					MessageBox.Show("Standard Stapel konnte nicht gefunden werden.", "Standard Stapel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					e.Cancel = true;
					return;
				}

				//Mandant und Kanzlei sind offensichtlich ok und stimmen mit der Vorgabe überein, wenn ich bis hier hin gekommen bin.

				using (OdbcConnection con = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD))
				{
					con.Open();
					foreach (UAManagement.Vorgang.VorgangInfo vorgangInfo in e.VorgangsInfos)
					{
						//Vor dem senden den StackType in der DB gegenchecken

						//ist es überhaupt ein XRechnungFolder
						if (_UserContext.Data.XRechnungInSeperateStack)
						{
							// The e-invoice sorting applies only when the user keeps e-invoices in
							// a separate stack. Otherwise each process is fetched, as in the else
							// branch below.
							if (Dralalio.UACommon.XRHelper.ContainsXRechnungVorgang(vorgangInfo.VorgangsID, vorgangInfo.FolderID, con, _SystemContext.Data.DBContext.DbType) == true)
							{
								//wenn das Zielverzeichniss auch ein XRechnung-Folder ist dann den folder regulär einfügen
								if (systemStack.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
								{
									vorgangInfosForFetching.Add(vorgangInfo);
								}
								else
								{
									//ansonsten nur den Name und Vorgangsinfo in die Fehlerliste schreiben
									xRechnungVorgangInfosNotForFetching.Add("Vorgang: " + vorgangInfo.Betreff + "\r\n" + "Absender: " + vorgangInfo.Absender + "\r\n" + "Grund: Vorgang beinhaltet E-Rechnungen und kann nur in einen E-Rechnung Stapel abgeholt werden.");
								}
							}
							else
							{
								if (systemStack.StackType == UAManagement.Capture.Stapel.StackTypes.XR)
								{
									xRechnungVorgangInfosNotForFetching.Add("Vorgang: " + vorgangInfo.Betreff + "\r\n" + "Absender: " + vorgangInfo.Absender + "\r\n" + "Grund: Vorgang beinhaltet keine E-Rechnungen und kann nicht in einen E-Rechnung Stapel abgeholt werden.");
								}
								else
								{
									vorgangInfosForFetching.Add(vorgangInfo);
								}
							}
						}
						else //XRechnung ist im normalen Stapel erlaubt
						{
							vorgangInfosForFetching.Add(vorgangInfo);
						}
					}
				}

				// Here a -2 result returns at once, so the refreshes, the rejection message and
				// the tab activation are all skipped.
				if (_StapelManager.GetCurrentStack().FetchDMSEntry(vorgangInfosForFetching.ToArray(), e.Abholer, systemStack.Guid) == -2)
				{
					MessageBox.Show("Fehler beim Initialisieren des Zielstapels.", "Vorgang abholen", MessageBoxButtons.OK, MessageBoxIcon.Error);
					e.Cancel = true;
					return;
				}
				if (_UAVorgang != null)
				{
					_UAVorgang.RefreshEntrys();
				}
				if (_UADocManager != null)
				{
					_UADocManager.UpdateCurrentStapel();
				}
			}

			// Runs after either branch. After a "No" answer or a cancelled change the list is
			// empty and nothing is shown.
			if (xRechnungVorgangInfosNotForFetching.Count > 0)
			{
				MessageBox.Show("Folgende Vorgänge konnten nicht abgeholt werden: \n\n" + string.Join("\n\n", xRechnungVorgangInfosNotForFetching), "Vorgang", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Raised on every path that reaches this point, including paths where e.Cancel was set
			// without a return.
			if (e.SetDocumentTabAktiv)
			{
				OnDocumentTabAktiv(this, new EventArgs());
			}
		}

		/// <summary>
		/// Stops the process timer, detaches the fetch and notify handlers and clears the field.
		/// Calling it with no component does nothing.
		/// </summary>
		private void UnregisterUDVorgang()
		{
			if (_UAVorgang == null) return;
			_UAVorgang.TimerStop();
			_UAVorgang.DmsFetchEntry -= new EventHandler<common_cs.CDmsFetchEntryEventArgs>(_UAVorgang_DmsFetchEntry);
			_UAVorgang.DmsNotifyer -= new EventHandler<Dralalio.Common.CVorgangNotifyEventArgs>(_UAVorgang_DmsNotifyer);
			_UAVorgang = null;
		}
#endregion

		/// <summary>
		/// Copies an archived document back into the current stack as a new folder named "Archiv
		/// Kopie" and makes its last document the active one. Returns 0 on success and -1 if any
		/// step throws. The per-user temp directory is deleted in finally in both cases, even when
		/// it existed before the call.
		/// </summary>
		private int RetransferDocument(Dralalio.UACommonUD.DocumentSelectedEventArgs e)
		{
			string uidDir = common_cs.CHelpers.GetUIDTempDir(_UserContext);
			try
			{
				Dralalio.Common.Archive arch = new Dralalio.Common.Archive(_SystemContext, _UserContext);

				if (Directory.Exists(uidDir) == false)
				{
					Directory.CreateDirectory(uidDir);
				}

				// The archive writes the document's files into the temp directory, which is why
				// that directory is created first.
				Dralalio.Common.UDDocument ud = arch.GetAsUDDocument(e.SelectedDocUID, uidDir);
				Dralalio.UACommonUD.CFolder archivFolder = new Dralalio.UACommonUD.CFolder(null, "Archiv Kopie", this._StapelManager.ActiveStackUid, 0, this._StapelManager.GetCurrentStack());

				// The folder is stored in the database before the document is copied into it.
				archivFolder.SaveToDB();

				archivFolder.Retransfer(ud);

				// Using the current count as the index appends the folder at the end. With three
				// folders, the index is 3.
				int insertIndex = this._StapelManager.GetCurrentStack().ItemCollection.Count;

				Dralalio.UACommonUD.CStack stack = _StapelManager.GetCurrentStack();
				stack.AddFolder(archivFolder, insertIndex);

				//setze activen Folder
				if (stack.ItemCollection.Count > 0)
				{
					// After the append, the last item is the folder that was just added, so its
					// last document becomes the active one.
					Dralalio.UACommonUD.CFolder folder = stack.ItemCollection[stack.ItemCollection.Count - 1] as Dralalio.UACommonUD.CFolder;
					if (folder.ItemCollection.Count > 0)
					{
						Dralalio.UACommonUD.CCapUDDocument doc = folder.ItemCollection[folder.ItemCollection.Count - 1] as Dralalio.UACommonUD.CCapUDDocument;
						this._StapelManager.ActiveDocumentUid = doc.Guid;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, whether in the archive read, the database save or the retransfer,
				// is reported only as -1. The caller gets no message.
				return -1;
			}
			finally
			{
				// Deletes recursively, which also removes the files the archive extracted.
				if (Directory.Exists(uidDir) == true)
				{
					//aufräumen
					Directory.Delete(uidDir, true);
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns true if SYS_SUCHTAB has at least one row whose UID_THIS equals the given GUID.
		/// Any database error returns false. The finally block closes the reader and the
		/// connection, also after the early return from inside the loop.
		/// </summary>
		private bool IsArchivID(string strGuid)
		{
			string sql = "SELECT * FROM SYS_SUCHTAB WHERE UID_THIS = ?";
			OdbcConnection connUD = new OdbcConnection(_SystemContext.Data.DBContext.ConnStrUD);
			OdbcCommand cmdUD = new OdbcCommand(sql, connUD);
			cmdUD.Parameters.AddWithValue("", strGuid);
			OdbcDataReader dr = null;
			try
			{
				connUD.Open();
				dr = cmdUD.ExecuteReader();

				// The loop body returns on the first row, so this works as a single existence
				// check.
				while (dr.Read())
				{
					return true;
				}
			}
			catch { return false; }
			finally
			{
				if (dr != null)
					dr.Close();
				connUD.Close();
			}

			return false;
		}
#endregion
#endregion

#region Input Maske
		/// <summary>
		/// Swaps the active input mask so that handlers are never attached twice. Assigning null
		/// unregisters the current mask. A new mask when none is set is stored and registered only
		/// if the instance is already registered. A different mask first unregisters the old one,
		/// which sets the field to null, and then stores and registers the new one. Assigning the
		/// same instance does nothing.
		/// </summary>
		public IUDInputMask InputMask
		{
			get
			{
				return _InputMask;
			}
			set
			{
				if (value == null)
				{
					if (_InputMask != null)
					{
						UnregisterInputMask();
					}
				}
				else
					if (_InputMask == null)
					{
						_InputMask = value;
						if (SuccessfullRegistered)
						{
							RegisterInputMask();
						}
					}
					else
						if (_InputMask != value)
						{
							UnregisterInputMask();
							_InputMask = value;
							if (SuccessfullRegistered)
							{
								RegisterInputMask();
							}
						}
			}
		}

		/// <summary>
		/// Attaches this instance to the mask's events. When no mask is set, LoadStdUDInputMask is
		/// called first, and the next line uses _InputMask. DocStateChanged is attached in every
		/// case. The data UI loading, the context setup and the optional interface handlers run
		/// only when _UADataUI exists. The handlers attached here must match those detached in
		/// UnregisterInputMask.
		/// </summary>
		private void RegisterInputMask()
		{
			if (_InputMask == null)
			{
				LoadStdUDInputMask();
			}

			_InputMask.DocStateChanged += new EventHandler<Dralalio.UACommonUD.DocStateChangedEventArgs>(_InputMask_DocStateChanged);

			if (_UADataUI != null)
			{
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IUDInputMaskTab)
				{
					// Only tab-capable masks are loaded into the data UI, and only such masks get
					// the common context and the TORDALIO hooks.
					_UADataUI.LoadInputMaskCtrl(((Dralalio.Bririvan.UDDataUICtrl.IUDInputMaskTab)_InputMask));
					if (_InputMask is common_cs.UVComponent)
					{
						((common_cs.UVComponent)_InputMask).SetContext(common_cs.UniarchModul.COMMON, _SystemContext, _UserContext, _MandantenContext);

#region TORDALIO
						// For TORDALIO data entry masks, their OCR transmitters and zoom control
						// collections are registered with this instance.
						if (InputMask is Dralalio.Bririvan.UDInputMaskCtrl.IBDVErfassung)
						{
							// Each OCR transmitter of the data entry mask is added to this
							// instance, and each control collection is registered for zooming out
							// index fields.
							foreach (Dralalio.Common.IOcrTransmitter TempConnector in (InputMask as Dralalio.Bririvan.UDInputMaskCtrl.IBDVErfassung).GetTransmitters())
							{
								AddOcrTransmitter(TempConnector);
							}
							foreach (Control.ControlCollection control in (InputMask as Dralalio.Bririvan.UDInputMaskCtrl.IBDVErfassung).GetControllCollections4Zoom())
							{
								RegisterZoomOutIdxFields(control);

							}
						}
#endregion
					}

				}
				#region IIndexChanged
				// Each optional interface that the mask implements gets its own handler. These
				// checks sit inside the _UADataUI block, so without a data UI none of them is
				// attached.
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IIndexChanged)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IIndexChanged)).IndexChanged
						+= new EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs>(UDInstance_IndexChanged);
				}
				#endregion
				#region ISearchNextVisible
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.ISearchNextVisible)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.ISearchNextVisible)).SearchNextVisible
						+= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.SearchNextVisibleEventArgs>(UDInstance_SearchNextVisible);
				}
				#endregion

				#region IPersonenKontenNrSelecte
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected)).PersonenKontenNrSelected
						+= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs>(UDInstance_PersonenKontenNrSelected);
				}
				#endregion
				
				#region KI_TRaceTrigger
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IKI_Trigger)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IKI_Trigger)).KI_Learn
						+= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.KI_TriggerEventArgs>(UDInstance_KI_Learn);
				}
				#endregion
			}
		}

		/// <summary>
		/// Passes the booklet ID (HeftID) from the mask to the learning trigger.
		/// </summary>
		private void UDInstance_KI_Learn(object sender, Dralalio.Bririvan.UDDataUICtrl.KI_TriggerEventArgs e)
		{
			KI_LearnTrigger(e.HeftID);
		}

		/// <summary>
		/// Selects the chosen person account number in the data UI. The number is looked up both as
		/// a creditor and as a debitor in the external ledger. Only a debitor sets the debitor
		/// selection. A creditor, with or without a matching debitor, sets the creditor selection.
		/// Neither resets the creditor selection to 0. For example, 12345 found as both makes
		/// SelectedKreditorAccountNr 12345.
		/// </summary>
		private void UDInstance_PersonenKontenNrSelected(object sender, PersonenKontenNrSelectedEventArgs e)
		{
			if (_UADataUI != null)
			{
				long kontonr = e.PersKontoNr;
				if (kontonr != 0 && _ExternFibu != null)
				{
					Dralalio.UACommonUD.Konten.CPersonenkonto kreditorenkonto = _ExternFibu.Konten.GetPersonenkonto(kontonr, UAManagement.CAbgleich.KontoTyp.Kreditor);
					Dralalio.UACommonUD.Konten.CPersonenkonto debitorenkonto = _ExternFibu.Konten.GetPersonenkonto(kontonr, UAManagement.CAbgleich.KontoTyp.Debitor);

					if (kreditorenkonto == null && debitorenkonto != null)
					{
						//1. Fall: Debitor vorhanden und Kreditor nicht
						_UADataUI.Management.SelectedDebitorAccountNr = kontonr;
						return;
					}
					else if (kreditorenkonto != null && debitorenkonto == null)
					{
						//2. Fall: Kreditor ist vorhanden und Debitor nicht
						_UADataUI.Management.SelectedKreditorAccountNr = kontonr;
						return;
					}
					else if (kreditorenkonto != null && debitorenkonto != null)
					{
						//3. Fall: Kreditor ist vorhanden und Debitor ist auch vorhanden
						_UADataUI.Management.SelectedKreditorAccountNr = kontonr;
						return;
					}
					else
					{
						//4. in diesem Fall gibt es kein Kontonr
						_UADataUI.Management.SelectedKreditorAccountNr = 0;
						return;
					}
				}
				else
				{
					// Number 0, or no external ledger, clears the creditor selection. The debitor
					// selection is not changed.
					_UADataUI.Management.SelectedKreditorAccountNr = 0;
				}
			}
		}

		/// <summary>
		/// Detaches the same handlers that RegisterInputMask attached and then clears the field.
		/// Removing a newly created delegate works because delegates compare equal when they have
		/// the same target and method.
		/// </summary>
		private void UnregisterInputMask()
		{
			if (_InputMask != null)
			{
				_InputMask.DocStateChanged -= new EventHandler<Dralalio.UACommonUD.DocStateChangedEventArgs>(_InputMask_DocStateChanged);

				#region IIndexChanged
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IIndexChanged)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IIndexChanged)).IndexChanged
						-= new EventHandler<Dralalio.UACommonUD.DocumentIndexChangedEventArgs>(UDInstance_IndexChanged);
				}
				#endregion
				#region ISearchNextVisible
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.ISearchNextVisible)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.ISearchNextVisible)).SearchNextVisible
						-= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.SearchNextVisibleEventArgs>(UDInstance_SearchNextVisible);
				}
				#endregion

				#region IPersonenKontenNrSelecte
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IPersonenKontenNrSelected)).PersonenKontenNrSelected
						-= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.PersonenKontenNrSelectedEventArgs>(UDInstance_PersonenKontenNrSelected);
				}
				#endregion
								
				#region KI_TRaceTrigger
				if (_InputMask is Dralalio.Bririvan.UDDataUICtrl.IKI_Trigger)
				{
					((_InputMask as Dralalio.Bririvan.UDDataUICtrl.IKI_Trigger)).KI_Learn
						-= new EventHandler<Dralalio.Bririvan.UDDataUICtrl.KI_TriggerEventArgs>(UDInstance_KI_Learn);
				}
				#endregion

				_InputMask = null;
			}
		}

		/// <summary>
		/// Handles the mask's "search next" request. When the user setting requires complete
		/// documents, a document that is missing or not green blocks the move. A green document is
		/// locked if the user's lock-after-save setting is on, which defaults to true. The active
		/// document then moves according to NextDocModi_UD. Only the general input mask or RP as
		/// sender can trigger the reset of the tree selection.
		/// </summary>
		private void UDInstance_SearchNextVisible(object sender, SearchNextVisibleEventArgs e)
		{
			if (StapelManager != null)
			{
				Dralalio.UACommonUD.CCapUDDocument lastDoc = _StapelManager.GetDocumentFromID(e.SerchNextVisible2DocId);
				if (UserContext.Data.AllowNextOnlyByDocComplete)
				{
					if (lastDoc == null || lastDoc.SignalLightState != Dralalio.UACommonUD.ThumbSLightState.GREEN)
					{
						//kann nur weiter wenn alles erfasst ist
						return; //next geblokt!
					}
				}

				// Defaults to locking when no user context is present.
				bool setLockAfterSave = true;
				if (UserContext != null)
				{
					setLockAfterSave = UserContext.Data.UD_SetLockedAfterSave;
				}

				if (lastDoc != null && lastDoc.SignalLightState == Dralalio.UACommonUD.ThumbSLightState.GREEN && setLockAfterSave)
				{
					lastDoc.GesperrtStatus = Dralalio.UACommonUD.EditingState.LOCKED;
				}

				// NONE leaves the active document where it is; the lock above still
				// applies.
				switch (UserContext.Data.NextDocModi_UD)
				{
					// NEXTVISIBLE moves to the next visible document. NEXTVISIBLEUNLOCKED moves to
					// the next visible document that is not locked.
					case Dralalio.Context.SearchNextDocModi.NEXTVISIBLE:
						StapelManager.SetNextVisibleDocAsActive();
						break;
					case Dralalio.Context.SearchNextDocModi.NEXTVISIBLEUNLOCKED:
						StapelManager.SetNextVisibleUnlockedDocAsActive();
						break;
					case Dralalio.Context.SearchNextDocModi.NONE:
						break;
				}

				if (sender is Dralalio.Bririvan.UDInputMaskCtrl.UDGeneralInputMask || sender is Dralalio.Bririvan.UDDataUICtrl.RP)
				{
					if (_SystemContext.Data.TreeSelectionResetingBySearchNextDoc)
					{
						UADocManager.ActiveStackResetSelection();
					}
				}
			}

		}

		/// <summary>
		/// Applies a changed index to the stack document. The WE controller is updated, the target
		/// ARO is taken from SYS_ARO, the mandatory fields are checked again and the document is
		/// renamed from HEFTNAME when that key is present. Both journals, where present, are then
		/// told of the INDEX_CHANGED event. Unknown document IDs are ignored.
		/// </summary>
		private void UDInstance_IndexChanged(object sender, Dralalio.UACommonUD.DocumentIndexChangedEventArgs e)
		{
			Dralalio.UACommonUD.CCapUDDocument doc = _StapelManager.GetDocumentFromID(e.DocId);
			if (doc != null)
			{
				UpdateWEControllerByDocUID(e.DocId);

				if (doc.ZielARO != e.IndexDictionary["SYS_ARO"])
				{
					doc.ZielARO = e.IndexDictionary["SYS_ARO"];
				}
				// The mandatory field check runs after the ARO update, so it sees the new target.
				doc.PruefePflichtfelderUD();
				if (e.IndexDictionary.ContainsKey("HEFTNAME"))
				{
					string strHeftname = e.IndexDictionary["HEFTNAME"];
					if (doc.Name != strHeftname)
					{
						doc.Rename(strHeftname);
					}
				}

				//Journal_editiert
				if (this._UDSepaJournal != null)
				{
					(_UDSepaJournal as Dralalio.UACommonUD.IUDBuAnsicht).OnDocModified(sender, new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.INDEX_CHANGED, doc.Guid));
				}
				// The plain journal gets the same INDEX_CHANGED notification as the SEPA journal
				// above.
				if (this._UDJournal != null)
				{
					(_UDJournal as Dralalio.UACommonUD.IUDBuAnsicht).OnDocModified(sender, new Dralalio.Common.DocChangedEventArgs(Dralalio.Common.CONTAINER_ACTION.INDEX_CHANGED, doc.Guid));
				}
			}
		}

		/// <summary>
		/// Copies the mask's document state onto the stack document and forwards the event to the
		/// document manager. If the document is not in the stack, the event is ignored.
		/// </summary>
		private void _InputMask_DocStateChanged(object sender, Dralalio.UACommonUD.DocStateChangedEventArgs e)
		{
			Dralalio.UACommonUD.CCapUDDocument doc = StapelManager.GetDocumentFromID(e.DocUID);
			if (doc != null)
			{
				doc.DocumentState = e.DocState;
				if (_UADocManager != null)
				{
					_UADocManager.OnDocStateChanged(sender, e);
				}
			}
		}
#endregion
	}
}
