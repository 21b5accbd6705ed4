/*
 * Gathers the UD instance's settings dialogs, print entry points and account import/export actions
 * for the external accounting link. Most methods build a dialog from the shared contexts
 * (_SystemContext, _UserContext, _MandantenContext) and, when the user confirms, copy the chosen
 * values back into those contexts' Data objects. The print methods look up a document, folder or
 * stack by ID in _StapelManager and hand the viewer's window handle to its PrintStapling. They
 * return -1 when the lookup yields null and 0 otherwise. The two DATEVconnect import methods run
 * only when _ExternFibu is a CCustomConnect whose ICustomFib is a CDatevConnectFibu: they open one
 * ODBC connection, clear old error entries, run the import behind a busy indicator and then report
 * the logged errors. Several export methods read the booking period from the current stack, so a
 * current stack must exist when they are called.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Collections;
using Dralalio.Viewer.Controls.UADocManagerCtrl;
using UAManagement.Helpers;
using NetReg;
using UAManagement;
using CAbgleich = UAManagement.CAbgleich;
using Dralalio.UACommonUD;
using Dralalio.Common;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.CSVConnector;
using Datev.CSVConst;
using System.Data.Odbc;
using Dralalio.Common.Dlg;
using common_cs.GUIControls;
using UAManagement.BaseObjects;



namespace Dralalio
{
    public partial class UDInstance : CapInstance
    {
		#region Publics
        /// <summary>
        /// Einstellungsdialog für die externen Benutzer des Workflowsystems.
        /// </summary>
        public void ExternUsersSettingsDlg()
		{
            // The dialog gets only the Mandant context and its result is not evaluated, so this
            // method itself writes nothing back.
            Dralalio.UACommonDlg.DlgWorkflowExternUser dlgExternUsers =
				new Dralalio.UACommonDlg.DlgWorkflowExternUser(this.MandantenContext);
			// The button caption is set before the dialog is shown.
			dlgExternUsers.OKButtonText = "OK";
			dlgExternUsers.ShowDialog();
		}

		/// <summary>
		/// Dialog zum Anpassen der Veratbeitungsoptionen der Worfklow ablage
		/// </summary>
		public void WorkflowAblageDlg()
		{
			// The dialog is seeded with the current storage option, the stack manager and the
			// XRechnung separate-stack flag, but only StorageOption is read back afterwards.
			Dralalio.UACommonDlg.DlgWorkflowStorageAction dlgUDStorageAction = 
				new Dralalio.UACommonDlg.DlgWorkflowStorageAction(_UserContext.Data.WorkflowStorageOptionTypUD, this.StapelManager, this.UserContext.Data.XRechnungInSeperateStack);

			// On Cancel or any other result the stored storage option stays as it was.
			if (dlgUDStorageAction.ShowDialog() == DialogResult.OK)
			{
				_UserContext.Data.WorkflowStorageOptionTypUD = dlgUDStorageAction.StorageOption;
			}
		}

		/// <summary>
		/// Dialog zum Anpassen der Worfklow Einstellungen (UD)
		/// </summary>
		public void WorkflowOptionsDlg()
		{
			// The dialog receives the whole user context and the module.
			Dralalio.UACommonDlg.DlgWorkflowOptions dlgWF = new UACommonDlg.DlgWorkflowOptions(this._UserContext, this.Modul);

			if (dlgWF.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// On OK the redirect action, refresh interval and mandant filter flag are copied
				// into the user context before anything is applied.
				this._UserContext.Data.WorkflowRedirectAction = dlgWF.WorkflowRedirectAction;

				_UserContext.Data.UD_Workflow_RefreshInterval = dlgWF.RefreshInterval;
				this._UserContext.Data.EnableWorkflowCtrlMandFilter = dlgWF.FilterCurrentMandant;

				// --> RefreshInterval und Mandanten Filter
				if (UAJob != null)
				{
					// The same interval goes to the server polling and to the job control's timer,
					// and the job entries are then refreshed so the new filter takes effect; when
					// UAJob is null the values are only stored.
					SetWorkflowServerPoolingInterval(dlgWF.RefreshInterval);
					this.UAJob.SetWorkflowCtrlTimerInterval(dlgWF.RefreshInterval);
					this.UAJob.RefreshWorkflowEntrys();
				}
			}
		}

		/// <summary>
		/// Opens the text field dialog with the system and Mandant contexts; its result is not
		/// evaluated here.
		/// </summary>
		public void TextFieldSettings()
		{
			DlgTextFeld dlgTextField = new DlgTextFeld(this._SystemContext, this._MandantenContext);
			dlgTextField.ShowDialog();
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strDocUID">Stapel ID</param>
		/// <param name="PrintSettings">PrintSettings</param>
		public Int32 PrintDocument(string strDocUID, System.Drawing.Printing.PrinterSettings PrintSettings, bool bShowPrintOptionsDialog)
		{
			// Returns -1 when no document has this UID; otherwise it returns 0 once PrintStapling
			// has returned, whatever that call did.
			CCapUDDocument doc = _StapelManager.GetDocumentFromID(strDocUID);
			if (doc == null)
				return -1; ;

			// Passes the viewer handle, the given printer settings and the flag that decides
			// whether the print options dialog is shown.
			doc.PrintStapling(this._UAAnnDocViewer.Handle, PrintSettings, bShowPrintOptionsDialog);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strDocUID">Stapel ID</param>
		/// <param name="PrintFilter">PrintFilter</param>
		public Int32 PrintDocument(string strDocUID, PrintingModus PrintFilter)
		{
			// Same lookup and return codes as the overload above, but printing is filtered by the
			// PrintingModus instead of using printer settings.
			CCapUDDocument doc = _StapelManager.GetDocumentFromID(strDocUID);
			if (doc == null)
				return -1; ;

			doc.PrintStapling(this._UAAnnDocViewer.Handle, PrintFilter);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strDocUID">Stapel ID</param>
		public Int32 PrintDocument(string strDocUID)
		{
			// Same lookup and return codes; PrintStapling is called with the viewer handle only.
			CCapUDDocument doc = _StapelManager.GetDocumentFromID(strDocUID);
			if (doc == null)
				return -1; ;

			doc.PrintStapling(this._UAAnnDocViewer.Handle);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strFolderUID">ID des Ordners</param>
		public Int32 PrintFolder(string strFolderUID, PrintingModus PrintFilter)
		{
			// Folder counterpart of PrintDocument: -1 when the folder ID is unknown, else 0 after
			// printing with the filter.
			CFolder folder = _StapelManager.GetFolderFromID(strFolderUID);
			if (folder == null)
				return -1; ;

			folder.PrintStapling(this._UAAnnDocViewer.Handle, PrintFilter);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strFolderUID">ID des Ordners</param>
		public Int32 PrintFolder(string strFolderUID)
		{
			// Folder lookup as above, printed without a filter argument.
			CFolder folder = _StapelManager.GetFolderFromID(strFolderUID);
			if (folder == null)
				return -1; ;

			folder.PrintStapling(this._UAAnnDocViewer.Handle);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strStackUID">Stapel ID</param>
		public Int32 PrintStack(string strStackUID, PrintingModus PrintFilter)
		{
			// Stack counterpart: -1 when GetStackFromID finds nothing, else 0 after printing with
			// the filter.
			CStack stapel = _StapelManager.GetStackFromID(strStackUID);
			if (stapel == null)
				return -1; ;

			stapel.PrintStapling(this._UAAnnDocViewer.Handle, PrintFilter);

			return (0);
		}

		/// <summary>
		/// Drucken
		/// </summary>
		/// <param name="strStackUID">Stapel ID</param>
		public Int32 PrintStack(string strStackUID)
		{
			// Stack lookup as above, printed without a filter argument.
			CStack stapel = _StapelManager.GetStackFromID(strStackUID);
			if (stapel == null)
				return -1; ;

			stapel.PrintStapling(this._UAAnnDocViewer.Handle);

			return (0);
		}

		/// <summary>
		/// Mit dieser Methode kann die Prüfung der Rechnungen bei der Eingabe aktiviert oder deaktiviert werden.
		/// </summary>
		/// <param name="bValue">Wert bei true wird die Rechnungsprüfung bei der Eingabe aktiviert</param>
		/// <returns></returns>
		public bool EnableRechnungsPruefungBeiEingabe(bool bValue)
		{
			// The flag is stored first, then the input mask re-reads its settings if one exists;
			// the method returns true in every case that does not throw.
			_UserContext.Data.RP_Eingabe = bValue;
			if (_UADataUI.InputMask != null)
				_UADataUI.InputMask.UpdateSettings();
			return true;
		}

		/// <summary>
		/// Mit dieser Methode kann der Sprung in die angehängten Felder bei der Eingabe aktiviert oder deaktiviert werden.
		/// </summary>
		/// <param name="bValue">Wert bei true wird der Sprung in die angehängten Felder bei der Eingabe aktiviert</param>
		/// <returns></returns>
		public bool EnableDoJump2AppendedFields(bool bValue)
		{
			// Unlike EnableRechnungsPruefungBeiEingabe, any exception from storing the flag or
			// refreshing the mask is caught and reported as false, and the flag may already be
			// stored when UpdateSettings throws.
			try
			{
				_UserContext.Data.Appendedfields_Eingabe = bValue;
				if (_UADataUI.InputMask != null)
					_UADataUI.InputMask.UpdateSettings();
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Mit dieser Methode kann der Managementregeln-Save-Flag verändert.
		/// Ist dieser gesetzt, so werden am Ende eines Rechnungsbearbeitungsvorgang mit die gepflegt Managementregeln gespeichert.
		/// </summary>
		/// <param name="bValue">bei true werden die Managementregeln am Ende eines Rechnungsbearbeitungsvorgang mit gespeichert. </param>
		/// <returns></returns>
		public bool EnableManagementSaveAll(bool bValue)
		{
			// Only stores the flag and always returns true; no input mask refresh follows.
			_UserContext.Data.MngmtSaveAllFlag = bValue;
			return true;
		}
		#endregion

		#region Instanz Spezifische Dialoge

		/// <summary>
		/// Dialog zum anzeigen und ändern der Bankkonten
		/// </summary>
		public void BankkontenDlg()
		{
			// Shows the account dialog in the BANK mode of CtrlMandBankKonten for the current
			// Mandant.
			Dralalio.Dlg.DlgFibuKonten dlgMB = new Dralalio.Dlg.DlgFibuKonten(this.MandantenContext, Dralalio.Dlg.CtrlMandBankKonten.MODE.BANK);
			dlgMB.ShowDialog();
		}

		/// <summary>
		/// Importieren von SachKontenstamm
		///  die Methode importiert von einer CSV-Datei den SK-Stamm
		/// </summary>
		public void ImportSachkontenCSV()
		{

            ///Holen der Import-Einstellungen FIBU- Systembezogen
            CSVImportSettings _ImportSettingFC = (CSVImportSettings)CSVSettingsMan.GetProfile(_SystemContext, _UserContext, _MandantenContext,
                                                                        this.ExternFibu.SettingsProvider.ProfileImp.ProfileSk.Ask,
                                                                        this._ExternFibu.SettingsProvider.ProfileImp.ProfileSk.StdProfileName,
                                                                        SettingsProfile.ProfileType.SK_IMPORT,
                                                                        typeof(UACommonUD.CSVConnector.CSVImportSettings)
                                                                        );
            // A null profile ends the import before any importer or dialog is created.
            if (_ImportSettingFC == null)
                return;


            //Initialisieren des CSVImports...
            CSVImportSK _CSVImportSK = new CSVImportSK(_ImportSettingFC, ExternFibu.Konten.BuildSachkontenDataTable(), this._MandantenContext, false);
            
            // The dialog gets the user abbreviation, the Mandant context, the Sachkonten importer
            // built on the table from ExternFibu.Konten, and the UD connection string.
            CDlgCSVImport _CSVImportSKDlg = new CDlgCSVImport(this._UserContext.Data.StrKuerzel, this._MandantenContext, _CSVImportSK, this._SystemContext.Data.DBContext.ConnStrUD);

            _CSVImportSKDlg.ShowDialog();
		}

		/// <summary>
		/// Importieren von Personenkonten
		/// die Methode importiert von einer Datei den PK-Stamm (ALTER PK)
		/// </summary>
		public void ImportPerskontenCSV()
		{
			///Holen der Import-Einstellungen FIBU- Systembezogen
            CSVImportSettings _ImportSettingFC = (CSVImportSettings)CSVSettingsMan.GetProfile(_SystemContext, _UserContext, _MandantenContext,
                                                                        this._ExternFibu.SettingsProvider.ProfileImp.ProfilePK.Ask,
                                                                        this._ExternFibu.SettingsProvider.ProfileImp.ProfilePK.StdProfileName,
                                                                        SettingsProfile.ProfileType.PK_IMPORT,
                                                                        typeof(CSVImportSettings)
                                                                        );
            // As for Sachkonten, a null profile ends the import here.
            if (_ImportSettingFC == null)
                return;

			///Initialisieren des CSVImports...
			CSVImportPK _CSVImportPK = new CSVImportPK(_ImportSettingFC, ExternFibu.Konten.BuildPersonenkontenOldPkDataTable(), this._MandantenContext, false);

			// Same dialog as for Sachkonten, but driven by the personal account importer built on
			// the old-PK table.
			CDlgCSVImport _CSVImportPKDlg = new CDlgCSVImport(this._UserContext.Data.StrKuerzel, this._MandantenContext, _CSVImportPK, this._SystemContext.Data.DBContext.ConnStrUD);
			_CSVImportPKDlg.ShowDialog();
		}
		#endregion

		#region Überladene Basismethoden
		/// <summary>
		/// The watch files alert runs only after the base method has returned, so it sees
		/// Watcher.DicWatchFiles as it stands afterwards.
		/// </summary>
		public override void DirectoryWatcherDlg()
		{
			base.DirectoryWatcherDlg();
			UADocManager.WatchFilesAlert(Watcher.DicWatchFiles);
		}
		#endregion

		#region DATEV Import SK/PK
		/// <summary>
		/// The Sachkonten dialog takes the user context before the Mandant context, while the
		/// personal account dialogs take them the other way round.
		/// </summary>
		public void ImportSachkontenDatev()
		{
			UACommonUD.ImportDialoge.Datev.CDlgImpDatevSK dlg = new UACommonUD.ImportDialoge.Datev.CDlgImpDatevSK(_ExternFibu, _UserContext, _MandantenContext, _SystemContext);
			dlg.ShowDialog();
		}

		/// <summary>
		/// Argument order here is Mandant context, then user context.
		/// </summary>
		public void ImportPerskontenDatev()
		{
			UACommonUD.ImportDialoge.Datev.CDlgImpDatevPK dlg = new UACommonUD.ImportDialoge.Datev.CDlgImpDatevPK(_ExternFibu, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

		#region DATEV rewe pro Import SK/PK
		/// <summary>
		/// DATEV pro personal account import: Mandant context before user context, as in
		/// ImportPerskontenDatev.
		/// </summary>
		public void ImportPerskontenDatevPro()
		{
			UACommonUD.ImportDialoge.Datev.CDlgImpDatevProPK dlg = new UACommonUD.ImportDialoge.Datev.CDlgImpDatevProPK(_ExternFibu, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}

		/// <summary>
		/// DATEV pro Sachkonten import: user context before Mandant context, as in
		/// ImportSachkontenDatev.
		/// </summary>
		public void ImportSachkontenDatevPro()
		{
			UACommonUD.ImportDialoge.Datev.CDlgImpDatevProSK dlg = new UACommonUD.ImportDialoge.Datev.CDlgImpDatevProSK(_ExternFibu, _UserContext, _MandantenContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

        #region DATEV-Connect Import Personenkonten

        /// <summary>
        /// Does nothing when the external Fibu is not a CCustomConnect or its ICustomFib is not a
        /// CDatevConnectFibu.
        /// </summary>
        public void ImportPerskontenDatevConnect()
        {

            if (_ExternFibu is CCustomConnect)
            {
                UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu c = (_ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;
                if (c != null)
                {
                    // The connection string comes from the DATEV API controller's system context,
                    // not from _SystemContext.
                    using (OdbcConnection odbcCon = new OdbcConnection(c.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
                    {
                        // The connection is opened once and stays open through clearing, both
                        // import runs and the final error read, then closes with the using block.
                        odbcCon.Open();

                        ///Vorhandene Fehlereinträge löschen...
                        c = (_ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;
                        // Entries are cleared once for both runs, keyed by _SystemContext's Fibu
                        // and _MandantenContext's Mandant number and Kanzlei, so the report at the
                        // end covers creditors and debtors together.
                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, odbcCon);

                        ///Personenkonten Kreditoren
                        common_cs.BusyIndicator.ShowDlgFuzzyWait(() =>
                        {
                            try
                            {
                                // Creditors are imported first; each run has its own try, so an
                                // exception here shows its full text and the debtor import still
                                // runs.
                                _ExternFibu.ImportPK(_ExternFibu.BUPeriode, CAbgleich.KontoTyp.Kreditor);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Beim Importieren der Personenkonten (Kreditoren) trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(),
                                                "Fehler",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error) ;
                            }
                        }, "Kreditoren importieren...");

                        ///Personenkonten Debitoren
                        common_cs.BusyIndicator.ShowDlgFuzzyWait(() =>
                        {
                            try
                            {
                                // The debtor run uses the same booking period as the creditor run
                                // and reports its own exceptions the same way.
                                _ExternFibu.ImportPK(_ExternFibu.BUPeriode, CAbgleich.KontoTyp.Debitor);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Beim Importieren der Personenkonten (Debitoren) trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(),
                                                "Fehler",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                        }, "Debitoren importieren...");

                        // Reads the error entries of both the creditor and the debitor import
                        // in one message, on the same open connection that was used to clear them.
                        string errMsg = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntriesForMulti(new DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes[] { DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_KREDI, DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_DEBI },
                                                                                                           (int)_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, odbcCon);
                        // The summary box appears only when the log yields non-blank text, which
                        // is passed as expandable detail with an information icon.
                        if (!string.IsNullOrWhiteSpace(errMsg))
                            DetailMessageBox.ShowSizable("Beim Importieren der Personenkonten sind Fehler aufgetreten.\nEinige Personenkonten nicht importiert werden.",
                                                            "DATEVconnect Import Personenkonten", MessageBoxButtons.OK, MessageBoxIcon.Information, true, errMsg);
                    }
                }
            }
        }

        #endregion

        #region DATEV-Connect Import Sachkonten

        /// <summary>
        /// Same guard as the personal account import: nothing happens unless a CDatevConnectFibu
        /// sits behind a CCustomConnect.
        /// </summary>
        public void ImportSachkontenDatevConnect()
        {
            if (_ExternFibu is CCustomConnect)
            {
                UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu c = (_ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;
                if (c != null)
                {
                    // The connection string again comes from the API controller's system context.
                    using (OdbcConnection odbcCon = new OdbcConnection(c.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
                    {
                        // Opened before clearing so the clear and the later error read share one
                        // connection.
                        odbcCon.Open();

                        ///Vorhandene Fehlereinträge löschen...
                        DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.ClearErrorEntries((int)_SystemContext.Data.Fibu, c.DatevApiController.MandContext.Data.MandantNr, c.DatevApiController.MandContext.Data.Kanzlei, odbcCon);


                        // Unlike the personal account import, errors are cleared and read with the
                        // controller's MandContext Mandant number and Kanzlei rather than
                        // _MandantenContext.
                        common_cs.BusyIndicator.ShowDlgFuzzyWait(() =>
                        {
                            try
                            {
                                // A single run for the current booking period; any exception is
                                // shown in full and the error report below still runs.
                                _ExternFibu.ImportSK(_ExternFibu.BUPeriode);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Beim Importieren der Sachkonten trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(),
                                                "Fehler",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                        }, "Sachkonten importieren...");


                        // Only entries of the Sachkonten import request type are reported, so
                        // errors logged under other request types do not appear.
                        string errMsgSkip = DatevConnectApiClient.Management.Logging.DatevConnectLoggingHelper.BuildErrorMsgByErrEntries(DatevConnectApiClient.Management.Logging.DtvConnectRequestTypes.IMPORT_SK,
                                                                                                                       (int)_SystemContext.Data.Fibu, c.DatevApiController.MandContext.Data.MandantNr, c.DatevApiController.MandContext.Data.Kanzlei, odbcCon);
                        // The detail box is shown only when the Sachkonten log text is not blank.
                        if (!string.IsNullOrWhiteSpace(errMsgSkip))
                            DetailMessageBox.ShowSizable("Beim Importieren der Sachkonten sind Fehler aufgetreten.\nEinige Sachkonten konnten nicht importiert werden.",
                                                            "DATEVconnect Import Sachkonten", MessageBoxButtons.OK, MessageBoxIcon.Information, true, errMsgSkip);
                    }
                }
            }
        }

        #endregion

        #region DATEV-Connect Export Personenkonten

        /// <summary>
        /// Does nothing unless a CDatevConnectFibu sits behind a CCustomConnect; no error entries
        /// are cleared or reported here.
        /// </summary>
        public void ExportPerskontenDatevConnect()
        {
            if (_ExternFibu is CCustomConnect)
            {
                UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu datevConnectFibu = (_ExternFibu as CCustomConnect).ICustomFib as UACommonUD.CustomFibus.DatevConnect.CDatevConnectFibu;

                if (datevConnectFibu != null)
                {
                    // Open is not called here: the connection object is passed as it is to each
                    // AddPersonenkonto2DATEVConnect call and disposed when the using block ends.
                    using (OdbcConnection odbcCon = new OdbcConnection(datevConnectFibu.DatevApiController.SysContext.Data.DBContext.ConnStrUD))
                    {
                        common_cs.BusyIndicator.ShowDlgFuzzyWait(() =>
                        {
                            try
                            {
                                // Filled by LoadPersonenkonten through the ref parameter.
                                List<CAbgleich.CKontakt> kontaktelist = new List<CAbgleich.CKontakt>();

                                ///biem export werden nur bsp. PK der aktuell ausgewählten Periode/Stapel gelesen!
                                string strPeriode = _StapelManager.GetCurrentStack().StrBuPeriode;
                                // The period is taken from the current stack inside the try, so a
                                // missing stack ends up in the error message box.
                                ExternFibu.Konten.LoadPersonenkonten(ref kontaktelist, strPeriode);


                                // One call per contact; because the try wraps the whole loop, an
                                // exception stops every remaining contact.
                                foreach (CAbgleich.CKontakt k in kontaktelist)
                                {
                                    datevConnectFibu.AddPersonenkonto2DATEVConnect(_SystemContext.Data.Fibu, _MandantenContext.Data.MandantNr, _MandantenContext.Data.Kanzlei, odbcCon, k);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Beim Exportieren der Personenkonten (DATEV-Connect) trat ein unerwarteter Fehler auf:\n\n" + ex.ToString(),
                                                "Fehler",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                            }
                        }, "Personenkonten exportieren...");
                    }
                }
            }
        }

        #endregion
        #region Personenkonten Datev
        public void ExportPersonenKontenDatev()
		{
			// Read outside any try, so a null current stack throws out of this method before the
			// dialog is built.
			string strPeriode = _StapelManager.GetCurrentStack().StrBuPeriode;

			// The dialog gets the external Fibu, the period and all three contexts, with the
			// Mandant context before the user context.
			UACommonUD.ExportDialoge.Datev.CDlgExpDatevPK dlg = new UACommonUD.ExportDialoge.Datev.CDlgExpDatevPK(_ExternFibu, strPeriode, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

		#region Sachkonten Datev
		public void ExportSachKontenDatev()
		{
			// Same period rule as the personal account export.
			string strPeriode = _StapelManager.GetCurrentStack().StrBuPeriode;

			// Same argument order as the personal account export dialog.
			UACommonUD.ExportDialoge.Datev.CDlgExpDatevSK dlg = new UACommonUD.ExportDialoge.Datev.CDlgExpDatevSK(_ExternFibu, strPeriode, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

		#region SKonten DATEVPRO
		public void ExportSachKontenDatevPro()
		{
			// Period of the current stack, read without a guard.
			string strPeriode = _StapelManager.GetCurrentStack().StrBuPeriode;

			// DATEV pro Sachkonten export dialog with the same arguments as the plain DATEV ones.
			UACommonUD.ExportDialoge.Datev.CDlgExpDatevProSK dlg = new UACommonUD.ExportDialoge.Datev.CDlgExpDatevProSK(_ExternFibu, strPeriode, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

		#region PKonten DATEVPRO
		public void ExportPersonenKontenDatevPro()
		{
			// Period of the current stack, read without a guard.
			string strPeriode = _StapelManager.GetCurrentStack().StrBuPeriode;
			// DATEV pro personal account export dialog, arguments as above.
			UACommonUD.ExportDialoge.Datev.CDlgExpDatevProPK dlg = new UACommonUD.ExportDialoge.Datev.CDlgExpDatevProPK(_ExternFibu, strPeriode, _MandantenContext, _UserContext, _SystemContext);
			dlg.ShowDialog();
		}
		#endregion

		#region BWDaten DATEVPRO
		public void ShowDatevProExportBD_SettingsDlg()
		{
			// The posting export flag has two stores: DTVBD_EXP_CONNECT when
			// DATEV_CONNECT_ISACTIVE is true, else DTVBD_EXP_PRO; the write-back below uses the
			// same test.
			bool bDtvBuExp = _MandantenContext.Data.DTVBD_EXP_PRO;
			if (_SystemContext.Data.DATEV_CONNECT_ISACTIVE == true)
				bDtvBuExp = _MandantenContext.Data.DTVBD_EXP_CONNECT;

			// The DIMP flags come from the Mandant context and serve as the dialog's starting
			// values.
			bool bDimpBeleg = _MandantenContext.Data.DTVBD_EXP_DIMP_BELEG;
			bool bDimpArchiv = _MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV;
			bool bDimpAnnoBrending = _MandantenContext.Data.DTVBD_EXP_DIMP_ANNOBRENDING;
			bool bDimpBelegStatus = _MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_STATUS;
			bool bDimpDokuStatus = _MandantenContext.Data.DTVBD_EXP_DIMP_DOKU_STATUS;
			bool bDimpHauptkontierung = _MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_KANNFELDER;
			bool bDimpHauptkontierungArchiv = _MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_KANNFELDER;
			bool bDimpBelegOrigin = _MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_ORIGINS;
			bool bDimpBelegOriginArchiv = _MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_ORIGINS;
			// Directory, DIMP version and internal archiving are system-wide settings, unlike the
			// Mandant-level flags around them.
			string strDimpDir = _SystemContext.Data.DTV_DIMP_EXP_DIR;

			bool bDTV_PRO_FESTSCHREIBUNG = _MandantenContext.Data.DTVBD_EXP_PRO_FESTSCHREIBUNG;
			bool bDTV_PRO_BELEGLINK_TORDALIO1 = _MandantenContext.Data.DTVBD_EXP_PRO_BELEGLINK_TORDALIO1;

            bool bUseArchive = _SystemContext.Data.ArchiveIntern;

			int iDimpVersion = _SystemContext.Data.DIMP_Version;

			// The dialog also gets the DATEV connect state directly, besides the flag chosen
			// above.
			UACommonDlg.DlgDatevExpModeSelection dlg = new UACommonDlg.DlgDatevExpModeSelection(bDtvBuExp, iDimpVersion, bDimpBeleg, bDimpArchiv, bDimpAnnoBrending, strDimpDir, bDimpBelegStatus, bDimpDokuStatus,
																							bDimpHauptkontierung, bDimpHauptkontierungArchiv, bDimpBelegOrigin, bDimpBelegOriginArchiv, bDTV_PRO_FESTSCHREIBUNG,  _SystemContext.Data.DATEV_CONNECT_ISACTIVE, bDTV_PRO_BELEGLINK_TORDALIO1, bUseArchive);
			// Only on OK are the dialog values read back; otherwise every setting stays as loaded.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				bDtvBuExp = dlg.DTV_BU_EXPORT;
				bDimpBeleg = dlg.DIMP_BELEG;
				bDimpArchiv = dlg.DIMP_ARCHIV;
				bDimpAnnoBrending = dlg.Annobrennding;
				bDimpBelegStatus = dlg.BELEG_STATUS;
				bDimpDokuStatus = dlg.DOKU_STATUS;
				bDimpHauptkontierung = dlg.BELEG_KANNFELDER;
				bDimpHauptkontierungArchiv = dlg.ARCHIV_KANNFELDER;
				bDimpBelegOrigin = dlg.BELEG_ORIGINS;
				bDimpBelegOriginArchiv = dlg.ARCHIV_ORIGINS;
				strDimpDir = dlg.DIMP_EXP_DIR;
				bDTV_PRO_FESTSCHREIBUNG = dlg.DTV_PRO_FESTSCHREIBUNG;
				bDTV_PRO_BELEGLINK_TORDALIO1 = dlg.DTV_PRO_BELEGLINK_TORDALIO1;
				bUseArchive = dlg.ArchivierenIntern;

				iDimpVersion = dlg.DIMP_Version;
				// The same DATEV_CONNECT_ISACTIVE test as at load time picks which store receives
				// the posting export flag, so the value goes back to where it came from.
				if(_SystemContext.Data.DATEV_CONNECT_ISACTIVE == true)
				{
					if (_MandantenContext.Data.DTVBD_EXP_CONNECT != bDtvBuExp)
						_MandantenContext.Data.DTVBD_EXP_CONNECT = bDtvBuExp;
				}
				else
				{
					if (_MandantenContext.Data.DTVBD_EXP_PRO != bDtvBuExp)
						_MandantenContext.Data.DTVBD_EXP_PRO = bDtvBuExp;
				}
				// Each setting is assigned only when it differs, so unchanged settings are not
				// reassigned.
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG != bDimpBeleg)
					_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG = bDimpBeleg;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV != bDimpArchiv)
					_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV = bDimpArchiv;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_ANNOBRENDING != bDimpAnnoBrending)
					_MandantenContext.Data.DTVBD_EXP_DIMP_ANNOBRENDING = bDimpAnnoBrending;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_STATUS != bDimpBelegStatus)
					_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_STATUS = bDimpBelegStatus;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_DOKU_STATUS != bDimpDokuStatus)
					_MandantenContext.Data.DTVBD_EXP_DIMP_DOKU_STATUS = bDimpDokuStatus;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_KANNFELDER != bDimpHauptkontierung)
					_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_KANNFELDER = bDimpHauptkontierung;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_KANNFELDER != bDimpHauptkontierungArchiv)
					_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_KANNFELDER = bDimpHauptkontierungArchiv;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_ORIGINS != bDimpBelegOrigin)
					_MandantenContext.Data.DTVBD_EXP_DIMP_BELEG_ORIGINS = bDimpBelegOrigin;
				if (_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_ORIGINS != bDimpBelegOriginArchiv)
					_MandantenContext.Data.DTVBD_EXP_DIMP_ARCHIV_ORIGINS = bDimpBelegOriginArchiv;
				if (_MandantenContext.Data.DTVBD_EXP_PRO_FESTSCHREIBUNG != bDTV_PRO_FESTSCHREIBUNG)
					_MandantenContext.Data.DTVBD_EXP_PRO_FESTSCHREIBUNG = bDTV_PRO_FESTSCHREIBUNG;
				// The export directory and DIMP version are written to the system context and so
				// apply beyond this Mandant.
				if (_SystemContext.Data.DTV_DIMP_EXP_DIR != strDimpDir)
					_SystemContext.Data.DTV_DIMP_EXP_DIR = strDimpDir;
				if (_SystemContext.Data.DIMP_Version != iDimpVersion)
					_SystemContext.Data.DIMP_Version = iDimpVersion;
				// Accesses the Mandant context through the MandantenContext property rather than
				// the _MandantenContext field.
				if (MandantenContext.Data.DTVBD_EXP_PRO_BELEGLINK_TORDALIO1 != bDTV_PRO_BELEGLINK_TORDALIO1)
					MandantenContext.Data.DTVBD_EXP_PRO_BELEGLINK_TORDALIO1 = bDTV_PRO_BELEGLINK_TORDALIO1;
				if (_SystemContext.Data.ArchiveIntern != bUseArchive)
					_SystemContext.Data.ArchiveIntern = bUseArchive;
			}
		}

		public void ExportBewegungsdatenDatevPro()
		{
            // The export target directory comes from the user context.
            CExportDatevProBW obj = new CExportDatevProBW(_SystemContext, _UserContext, _MandantenContext, _UserContext.Data.DTV_TARGETDIR);

			// Success needs both ExpStapel returning true and an empty last error message; either
			// failing leads to the counter report below.
			if (obj.ExpStapel(this.StapelManager.GetCurrentStack()) && string.IsNullOrEmpty(obj.GetLastErrorMsg()))
			{
				MessageBox.Show("Der Exportvorgang ist abgeschlossen.", "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
                // With zero exported documents a fixed text is shown; otherwise, for example 3 of
                // 5, the text reads "Es wurden 3 Heftungen von 5 Heftungen exportiert!", and in
                // both cases the error text is the detail.
                if (obj.ExportedDocCounter == 0)
                {
                    DetailMessageBox.ShowSizable(String.Format("Es wurden keine Heftungen exportiert!"), "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information, true, obj.GetLastErrorMsg(), false, 210, false, true);
                }
                else
                {
                    DetailMessageBox.ShowSizable(String.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!", obj.ExportedDocCounter, obj.ToExportedDocCounter), "DATEV Rechnungswesen pro Export", MessageBoxButtons.OK, MessageBoxIcon.Information, true, obj.GetLastErrorMsg(), false, 210, false, true);
                }
				// The error log is deleted only on this path, after it has been shown.
				obj.DelErrProt();
			}
		}

		#endregion

		/// <summary>
		/// The getter returns the backing field, while the setter also writes the user context and
		/// the stack manager, so the three match only when set through this property.
		/// </summary>
		public bool ArchiveAsPdfFlag 
		{
			get
			{
				return _bArchiveAsPdfFlag;
			}
			set
			{
				_UserContext.Data.ARCHIV_PDF_UD = value;
                _bArchiveAsPdfFlag = value;
                // The stack manager is updated only when one exists; the other two values are set
                // regardless.
                if (StapelManager != null)
                    StapelManager.ArchiveAsPdfFlag = value;
			}
		}

        public void ImportUDD()
        {
            // Offers .udd3 and .udd2 files, starting in the user's documents folder.
            OpenFileDialog dg = new OpenFileDialog();
            dg.Filter = "UDD3-Dateien| *.udd3|UDD2-Dateien| *.udd2";
            dg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            // RestoreDirectory is set only when an OEM type other than OEM_NONE is configured.
            if (_SystemContext.Data.OEM != OEM_TYPE.OEM_NONE)
                dg.RestoreDirectory = true;

            if (dg.ShowDialog() == DialogResult.OK)
            {
                // The chosen file must still pass the extension check, because a file can be
                // picked outside the filter.
                string[] strExtensions = new string[] { "udd3", "udd2" };
                if (!CHelpFunctions.HasFileValidExtension(dg.FileName, strExtensions))
                {
                    MessageBox.Show("Die Dateiendung wird in diesem Kontext nicht unterstützt.", "Datei", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Starts empty so that only an error text set by the import triggers the message
                // box.
                string strLastError = "";
                // The extension is compared in upper case, so .udd3 and .UDD3 both go to the VALLERA
                // import; every other accepted extension goes to the UDD2 import.
                if (Path.GetExtension(dg.FileName).ToUpper() == ".UDD3")
                    ImportExchangeFileInUD_VALLERA(dg.FileName, out strLastError);
                else
                    ImportExchangeFileInUD(dg.FileName, out strLastError);

                // A blank error from either import means nothing is shown.
                if(!string.IsNullOrEmpty(strLastError))
                    MessageBox.Show(strLastError, "UDD Import");
            }
        }

		/// <summary>
		/// Dokumentverwaltung: DocAutosave Einstellungen...
		/// </summary>
		public void ShowDlgDocAutosaveSetting()
		{
			// Opens the autosave settings for the MOD_UD module with the user context.
			DlgAutoSave dlg = new DlgAutoSave(common_cs.UniarchModul.MOD_UD, this._UserContext);
			dlg.ShowDialog();
		}

		public string GetDataUIActiveTab()
		{
			// Passes through the active tab of the data UI; _UADataUI must exist.
			return this._UADataUI.GetTabAktiv();
		}

		public string GetDataUIActiveSubTab()
		{
			// Passes through the active sub tab of the data UI.
			return this._UADataUI.GetSubTabAktiv();
		}


        /// <summary>
        /// Dokumentenverwaltung : Einstellungen
        /// </summary>
        public void EditDocManSettings()
        {
            // The dialog edits the user context's DocManLayoutUD and gets a fixed title; its
            // result is not evaluated.
            UACommonUD.DlgAppSettings Dlg = new UACommonUD.DlgAppSettings(this._UserContext.Data.DocManLayoutUD, "Dokumentenverwaltung Einstellungen");
            Dlg.ShowDialog();
        }

        #region Auftrag // Laufzettel
        public void SetEnableInvoicePositions(bool bState)
		{
			// Only stores the flag in the system context; nothing is refreshed here.
			this._SystemContext.Data.EnableInvoicePositions = bState;
		}

		public void SetEnableInvoicePositionSplitActions(bool bState)
		{
			// Only stores the split actions flag in the system context.
			this._SystemContext.Data.EnableInvoicePositionSplitActions = bState;
		}
        #endregion

        #region XRechnung
        public BoolResult SetXRechnungInSeperateStack(bool bEnabled)
        {
            // The result starts as success and is changed only by the login check.
            BoolResult resultObj = new BoolResult(true);
            // Before a successful registration the flag is left untouched and an error object is
            // returned.
            if (!this.SuccessfullRegistered)
            {
                resultObj.Result = false;
                resultObj.Error = new CManageError("Die Methode kann erst nachdem Login aufgerufen werden!");
                return resultObj;
            }

            /// Stack ist nicht betroffen.
            if (_UserContext.Data.XRechnungInSeperateStack == bEnabled)
                return resultObj;

            ///Neuer Wert
            _UserContext.Data.XRechnungInSeperateStack = bEnabled;


            ///Betroffene Listen neu befüllen... (wenn eine geöffnet wurde)
            try
            {
                // The new value is already stored here, and refresh exceptions are swallowed, so
                // the method reports success even if a list could not be refreshed.
                if (this.UAJob != null)
                    this.UAJob.InvokeRefreshJobEntrys();
                if (this.UAVorgang != null)
                    this.UAVorgang.InvokeRefreshEntrys();
            }
            catch (Exception)
            {
            }
            return resultObj;
        }
        #endregion

        public void SetFocusOnLastMandantsCtrl()
        {
            // The focus is moved only for OEM_NONE; with any OEM type the call does nothing.
            if (_SystemContext.Data.OEM == OEM_TYPE.OEM_NONE)
                _UADataUI.SetFocusOnLastMandantsCtrl();
        }
    }

}
