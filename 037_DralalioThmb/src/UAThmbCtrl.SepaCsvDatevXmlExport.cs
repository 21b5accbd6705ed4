/*
 * Context-menu handlers of the thumbnail control export the current stack, the selected folders or
 * the selected documents as KVK, SEPA, CSV with a BW profile, DATEV XML or SAP CSV. Each menu
 * handler only picks a container type or an exporter and passes it on to a shared routine. That
 * routine resolves documents or folders through the stack manager, using the keys of
 * m_dicSelectedFolderExtra and m_dicSelectedDocumentsExtra. It then runs the exporter and reports
 * the exported count against the requested count. SEPA export first drops documents whose
 * PersonenKonto record has no SEPA flag, and DATEV XML and SAP export must first pass
 * CheckBeforDocProcessing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using common_cs;

using Dralalio.UACommonUD;
using Dralalio.Common;
using Dralalio.UACommon;
using Dralalio.Capture;
using Dralalio.UACommonDlg;
using Dralalio.UACommonUD.SEPA;
using UAManagement.Capture;
using Dralalio.UACommonUD.CSVConnector;
using Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP;
using common_cs.GUIControls;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.Datev.XML50;
using Dralalio.UACommonUD.FileConnectors.Datev.XML60;
using Dralalio.UACommonUD.FileConnectors.Datev;
using Dralalio.UACommonUD.CSVConnector.Exporter;
using UAManagement.Fibu;
using Dralalio.DAL.Tools;
using Dralalio.UADialogs.ExportSettings;
using Dralalio.Context;

namespace Dralalio.Thmb
{
    public partial class UAThmbCtrl : UVComponent, Dralalio.UACommonUD.IDocumentIDsSelectable, Dralalio.Thmb.IUAThmbCtrl
    {
        /// <summary>
        /// Exports selected documents as KVK
        /// </summary>
        private void tsmikVK_Multi_Click(object sender, EventArgs e)
        {
            // The wait cursor is switched on before the stack type is checked and is switched off
            // again only after the export has run.
            Application.UseWaitCursor = true;
            Dralalio.UACommonUD.CExportKVK exportKVK;
            // The exporter class depends only on the type of the stack manager's current stack,
            // not on which documents are selected.
            switch (_StackManager.GetCurrentStack().StackType)
            {
                case UAManagement.Capture.Stapel.StackTypes.KVK08:
                    exportKVK = new CExportKVK08(base.Context.SystemContext);
                    break;

                case UAManagement.Capture.Stapel.StackTypes.KVK14:
                    exportKVK = new CExportKVK14(base.Context.SystemContext);
                    break;

                // Only the KVK stacks (cards of 2008 and 2014) have a KVK format; any other stack type returns
                // without exporting. The wait cursor set above stays on in that case.
                default:
                    return;
            }
            // Each selected tree node's Key is looked up as a document id, and ids that resolve to
            // null are skipped. The requested count is therefore the number of resolved documents:
            // five selected nodes with one unknown key give 4.
            List<CCapUDDocument> selIStackItem = new List<CCapUDDocument>();
            foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
            {
                CCapUDDocument cDoc = _StackManager.GetDocumentFromID(utn.Key);
                if (cDoc != null)
                    selIStackItem.Add(cDoc);
            }
            exportKVK.ExpDocuments(selIStackItem.ToArray());
            // The cursor is reset before the result message, so the message box does not appear
            // with the busy cursor still showing.
            Application.UseWaitCursor = false;
            // The exporter's own ExportedDocCounter is passed together with the number of
            // documents that were handed to it.
            common_cs.CHelpers.ExportMessage(exportKVK.ExportedDocCounter, selIStackItem.Count);
        }

        /// <summary>
        /// Exports selected folders as KVK
        /// </summary>
        private void tsmiKVK_MULTI_Folder_Click(object sender, EventArgs e)
        {
            // Folder variant of the KVK export; it uses the same stack-type switch, so a stack
            // that is not a KVK stack returns here too.
            Application.UseWaitCursor = true;
            Dralalio.UACommonUD.CExportKVK exportKVK;
            switch (_StackManager.GetCurrentStack().StackType)
            {
                case UAManagement.Capture.Stapel.StackTypes.KVK08:
                    exportKVK = new CExportKVK08(base.Context.SystemContext);
                    break;

                case UAManagement.Capture.Stapel.StackTypes.KVK14:
                    exportKVK = new CExportKVK14(base.Context.SystemContext);
                    break;

                default:
                    return;
            }
            List<CFolder> selFolder = new List<CFolder>();
            // counter adds up the documents of every resolved folder, so two folders holding 3 and
            // 4 documents give an expected total of 7.
            int counter = 0;
            foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
            {
                CFolder cFolder = _StackManager.GetFolderFromID(utn.Key);
                // The folder's item count is read only for folders that can be resolved.
                if (cFolder != null)
                {
                    counter += cFolder.ItemCollection.Count;
                    selFolder.Add(cFolder);
                }
            }
            // Only folders that could be resolved are passed to the exporter.
            exportKVK.ExpFolders(selFolder.ToArray());
            Application.UseWaitCursor = false;
            common_cs.CHelpers.ExportMessage(exportKVK.ExportedDocCounter, counter);
        }

        /// <summary>
        /// Exports stack as KVK
        /// </summary>
        private void tsmiKVK_Stack_Click(object sender, System.EventArgs e)
        {
            Application.UseWaitCursor = true;
            Dralalio.UACommonUD.CExportKVK exportKVK;
            // The current stack is fetched once and used both to choose the exporter and as the
            // export source.
            Dralalio.UACommonUD.CStack stack_ = _StackManager.GetCurrentStack();
            switch (stack_.StackType)
            {
                case UAManagement.Capture.Stapel.StackTypes.KVK08:
                    exportKVK = new CExportKVK08(base.Context.SystemContext);
                    break;

                case UAManagement.Capture.Stapel.StackTypes.KVK14:
                    exportKVK = new CExportKVK14(base.Context.SystemContext);
                    break;

                default:
                    return;
            }
            // The expected total is counted over every folder of the stack before ExpStapel runs,
            // e.g. folders holding 2, 0 and 5 documents give 7.
            int counter = 0;
            foreach (CFolder cFolder in stack_.ItemCollection)
            {
                counter += cFolder.ItemCollection.Count;
            }
            exportKVK.ExpStapel(stack_);
            Application.UseWaitCursor = false;
            common_cs.CHelpers.ExportMessage(exportKVK.ExportedDocCounter, counter);
        }

        public event EventHandler<CBeforeDocProcessingEventArgs> BeforeDocProcessing;

        /// <summary>
        /// Ist gefeuert, wenn per Drag'Drop Docs im
        /// Stapel veschoben werden
        /// </summary>
        public event EventHandler OnStackTransfer;


        #region SEPA combinations

        /// <summary>
        /// The single-node menu items and the multi-selection menu items map onto the same three
        /// container types. The Doc and Doc_Mult handlers both read the whole selection dictionary.
        /// </summary>
        private void tsmiSEPATransfer_Doc_Click(object sender, EventArgs e)
        {
            this.SEPATransfer(UAContainerType.Document);
        }

        private void tsmiSEPATransfer_Folder_Click(object sender, EventArgs e)
        {
            this.SEPATransfer(UAContainerType.Folder);
        }

        private void tsmiSEPATransfer_Stack_Click(object sender, EventArgs e)
        {
            this.SEPATransfer(UAContainerType.Stack);
        }

        private void tsmiSEPATransfer_Doc_Mult_Click(object sender, EventArgs e)
        {
            this.SEPATransfer(UAContainerType.Document);
        }

        private void tsmiSEPATransfer_Folder_Mult_Click(object sender, EventArgs e)
        {
            this.SEPATransfer(UAContainerType.Folder);
        }

        /// <summary>
        /// The documents of the chosen container are collected first. Over a single ODBC
        /// connection, each document with an account above 1 is then checked against its
        /// PersonenKonto. Documents whose account has no record, or whose SEPA value is 0, are
        /// dropped from the list and their SEPA status is reset. Whatever remains is written to a
        /// folder the user picks.
        /// </summary>
        private void SEPATransfer(UAContainerType nodeType)
        {
            try
            {

                List<CCapUDDocument> l_sepaDoc = new List<CCapUDDocument>();
                switch (nodeType)
                {
                    // The stack case walks _stapel rather than the stack manager's current stack,
                    // and it casts each item to CFolder.
                    case UAContainerType.Stack:
                        foreach (object obj in _stapel.ItemCollection)
                            foreach (CCapUDDocument doc in ((CFolder)obj).ItemCollection)
                                l_sepaDoc.Add(doc);
                        break;
                    case UAContainerType.Folder:

                        // The folder case uses the dictionary keys as folder ids.
                        foreach (KeyValuePair<string, UltraTreeNode> kvp in m_dicSelectedFolderExtra)
                            foreach (CCapUDDocument doc in _StackManager.GetFolderFromID(kvp.Key).ItemCollection)
                            {
                                l_sepaDoc.Add(doc);
                            }
                        break;

                    case UAContainerType.Document:
                        {
                            // Document ids that the stack manager cannot resolve are left out of
                            // the transfer.
                            foreach (var kvp in m_dicSelectedDocumentsExtra)
                            {
                                CCapUDDocument doc = _StackManager.GetDocumentFromID(kvp.Key);
                                if (doc != null)
                                    l_sepaDoc.Add(doc);
                            }
                            break;
                        }

                }
                // Documents to drop are gathered in a second list because removing them from
                // l_sepaDoc while it is being enumerated would break the foreach.
                List<CCapUDDocument> removedSepaDocs = new List<CCapUDDocument>();

                // One connection serves every PersonenKonto lookup and is disposed by the using
                // block, including on the early return from the catch.
                using (var connection = new System.Data.Odbc.OdbcConnection(base.Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    try
                    {
                        connection.Open();
                        var data = Context.MandantContext.Data;
                        foreach (CCapUDDocument doc in l_sepaDoc)
                        {
                            // The index is reloaded from the database by the document's Guid, so
                            // KONTO comes from the stored booking row and not from the in-memory
                            // document.
                            UDDocIndex docSepa = new UDDocIndex(_StackManager.SystemContext);
                            docSepa.LoadFromDB(_StackManager.SystemContext, doc.Guid);
                            var konto = docSepa.Sys_bu_MainRow.KONTO;
                            // An account of 0 or 1 gets no lookup, and the document stays in the
                            // transfer list unchanged.
                            if (konto > 1)
                            {
                                var perKontoInfo = PersonenKonto.GetById(data.MandantNr,
                                                                data.Kanzlei,
                                                                (int)data.SystemContext.Data.Fibu,
                                                                data.GlbBetriebNr,
                                                                konto,
                                                                2, connection, false);
                                // A missing PersonenKonto record counts the same as a record with
                                // SEPA set to 0.
                                if (perKontoInfo == null || perKontoInfo.SEPA == 0)
                                {
                                    removedSepaDocs.Add(doc);

                                }
                                else
                                {
                                    // Only documents whose status is still UNDEFINED get their
                                    // mandatory fields checked; documents with any other status
                                    // keep it as it is.
                                    if (doc.SepaStatus == SEPA_State.UNDEFINED)
                                    {
                                        doc.PruefePflichtfelderUD();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while opening the connection or during any lookup shows the
                        // exception and aborts the whole transfer. In that case nothing is
                        // exported and no status is reset.
                        this.Context.SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "SEPA-Transfer");
                        return;
                    }
                }
                // Removal happens after the connection is closed. Setting the status to UNDEFINED
                // keeps excluded documents from carrying over a SEPA state from earlier.
                foreach (CCapUDDocument doc in removedSepaDocs)
                {
                    l_sepaDoc.Remove(doc);
                    doc.SepaStatus = SEPA_State.UNDEFINED;

                }

                // When every document was filtered out, or nothing was selected, the user gets an
                // error instead of the folder dialog.
                if (l_sepaDoc.Count > 0)
                {
                    // Cancelling the folder dialog ends the transfer without a message.
                    FolderBrowserDialog dlg = new FolderBrowserDialog();
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        new SEPAExport(this.Context.UserContext)
                            .ExportSepaData(l_sepaDoc.ToArray(), this.Context.UserContext.Data.StrUserName, "", "", false, new DirectoryInfo(dlg.SelectedPath));
                    }
                }
                else
                {
                    this.Context.SystemContext.Resources.MessageBox
                        .ShowError("Es wurden keine Heftungen für den SEPA-Transfer bereitgestellt.", "SEPA-Transfer");
                }
            }
            catch (Exception ex)
            {
                // The outer handler catches failures from collecting documents and from the export
                // itself, and shows the full exception text.
                this.Context.SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "SEPA-Transfer");
            }

        }

        #endregion

        private void dublettenSuchenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The duplicate search runs only when exactly one document is selected; any other
            // selection count does nothing.
            if (m_dicSelectedDocumentsExtra.Values.Count == 1)
            {
                var checkResult = this._stapel.GetDocumentFromID(m_dicSelectedDocumentsExtra.First().Key).Check4Dublette();
                // Only the NOTHING_FOUND result gets a confirmation here; any other result
                // produces no message from this method.
                if (checkResult == DoublettenChecker.CheckDoubletteResult.NOTHING_FOUND)
                {
                    MessageBox.Show("Es wurden keine Dubletten gefunden", "Suche Dubletten",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        //CSV Export
        private void tsmiExportAsCSV_Doc_Mult_Click(object sender, EventArgs e)
        {
            this.CSVExport(UAContainerType.Document);
        }

        private void tsmiExportAsCSV_Folder_Mult_Click(object sender, EventArgs e)
        {
            this.CSVExport(UAContainerType.Folder);
        }

        private void tsmiExportAsCSV_Stack_Click(object sender, EventArgs e)
        {
            this.CSVExport(UAContainerType.Stack);
        }

        private void tsmiExportAsCSV_Folder_Click(object sender, EventArgs e)
        {
            this.CSVExport(UAContainerType.Folder);
        }

        private void tsmiExportAsCSV_Doc_Click(object sender, EventArgs e)
        {
            this.CSVExport(UAContainerType.Document);
        }

        /// <summary>
        /// Loads a BW export profile, hands the collected documents to a CSVExportBW exporter and
        /// opens the CSV export dialog with it. The SettingsProvider of the external Fibu is cast
        /// to CSVProfileSettingsViewBuilder so that its Ask flag and standard profile name can
        /// select the profile.
        /// </summary>
        private void CSVExport(UAContainerType nodeType)
        {
            //Try to load sepcialised profile from datbase
            var bwSettings = (CSVExpBWSettings)CSVSettingsMan.GetProfile(this.Context.SystemContext, this.Context.UserContext, this.Context.MandantContext,
                                                                 ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_StackManager.ExternFibu.SettingsProvider).ProfileExp.ProfileBW.Ask,
                                                                 ((Dralalio.UACommonUD.FibuSettingsCtrl.CSVProfileSettingsViewBuilder)_StackManager.ExternFibu.SettingsProvider).ProfileExp.ProfileBW.StdProfileName,
                                                                 SettingsProfile.ProfileType.BW_EXPORT, typeof(CSVExpBWSettings));
            // A null profile ends the export without any message.
            if (bwSettings == null)
            {
                return;
            }

            // The booking period is read from StapelManager.AktBUPeriode and converted to an int
            // before any documents are collected.
            int bl_periode = System.Convert.ToInt32(StapelManager.AktBUPeriode);
            try
            {
                List<CCapUDDocument> selIStackItem = new List<CCapUDDocument>();
                switch (nodeType)
                {
                    // Document collection follows the same three cases as the SEPA transfer, so
                    // stack export walks every folder of _stapel.
                    case UAContainerType.Stack:
                        foreach (object folder in _stapel.ItemCollection)
                        {
                            foreach (CCapUDDocument doc in ((CFolder)folder).ItemCollection)
                            {
                                selIStackItem.Add(doc);

                            }
                        }
                        break;
                    case UAContainerType.Folder:
                        foreach (KeyValuePair<string, UltraTreeNode> kvp in m_dicSelectedFolderExtra)
                            foreach (CCapUDDocument doc in _StackManager.GetFolderFromID(kvp.Key).ItemCollection)
                            {
                                selIStackItem.Add(doc);
                            }
                        break;
                    case UAContainerType.Document:
                        {
                            foreach (var kvp in m_dicSelectedDocumentsExtra)
                            {
                                CCapUDDocument doc = _StackManager.GetDocumentFromID(kvp.Key);
                                if (doc != null)
                                    selIStackItem.Add(doc);
                            }
                            break;
                        }
                }

                // After the dialog closes, this method does nothing further with the exporter.
                var exporter = new CSVExportBW(this.Context.MandantContext, bl_periode, bwSettings, selIStackItem.ToArray());
                CDlgCSVExport dlgCSVExport = new CDlgCSVExport(this.Context.UserContext.Data.StrKuerzel, this.Context.MandantContext.Data.MandantNr,
                                                            base.Context.MandantContext.Data.Kanzlei, exporter,
                                                            this.Context.SystemContext.Data.DBContext.ConnStrUD);
                dlgCSVExport.ShowDialog();

            }
            catch (Exception ex)
            {
                // Exceptions from collecting documents, building the exporter or showing the
                // dialog are reported with the caption CSV-Export.
                this.Context.SystemContext.Resources.MessageBox.ShowError(ex.ToString(), "CSV-Export");
            }

        }



        private void tsmiExportAsDatevXml_Folder_Click(object sender, EventArgs e)
        {
            // Export Datev
            this.ExportAsXMLDatev(UAContainerType.Folder);
        }

        private void tsmiExportAsDatevXml_Stack_Click(object sender, EventArgs e)
        {
            // Export Datev
            this.ExportAsXMLDatev(UAContainerType.Stack);
        }

        private void tsmiExportAsDatevXml_Doc_Click(object sender, EventArgs e)
        {
            // Export Datev
            this.ExportAsXMLDatev(UAContainerType.Document);
        }


        private void tsmiExportAsDatevXML_Folder_Mult_Click(object sender, EventArgs e)
        {
            // Export Datev
            this.ExportAsXMLDatev(UAContainerType.Folder);
        }

        private void tsmiExportAsDatevXML_Doc_Mult_Click(object sender, EventArgs e)
        {
            // Export Datev
            this.ExportAsXMLDatev(UAContainerType.Document);
        }

        /// <summary>
        /// Runs a DATEV XML export. The export directory comes from the dialog, and the file name
        /// pattern comes from the booking period. An exporter class is chosen from the DATEV
        /// version, warnings can be shown, and after the user confirms the stack, the folders, the
        /// documents or only the warned documents are exported. A report follows at the end.
        /// </summary>
        private void ExportAsXMLDatev(UAContainerType nodeType)
        {
            // When CheckBeforDocProcessing returns false, the method returns before any dialog is
            // opened.
            if (!CheckBeforDocProcessing(nodeType))
            {
                return;
            }

            string l_datevExportDir = this.Context.UserContext.Data.DTVXML_EXP_DIR;

            global::UACommonDlg.DlgExportAsDatevXml _exportAsDatevXml = new global::UACommonDlg.DlgExportAsDatevXml(this.Context.MandantContext);

            // Cancelling the export dialog ends the method with no further action.
            if (_exportAsDatevXml.ShowDialog() == DialogResult.OK)
            {
                string expreslt = "";
                // The booking period is split into month and year strings, and the pattern joins
                // them year first, with a hyphen between.
                var monthYear = CdatevXMLExportSettings.GetMonthYearFromStrBuPeriod(this._StackManager.AktBUPeriode);
                string month = monthYear.Item1;
                string year = monthYear.Item2;
                string xmlfilepattern = string.Format("{0}-{1}", year, month);
                // Document output is fixed to STANDARD, while annotation branding follows the
                // user's DTVXML_EXP_ANNO_BRANDING setting.
                CdatevXMLExportSettings xmlExpSettings = new CdatevXMLExportSettings()
                {
                    DocOutput = CdatevXMLExportSettings.DocFileOutput.STANDARD,
                    WithAnnoBranding = this.Context.UserContext.Data.DTVXML_EXP_ANNO_BRANDING
                };

                CExport _datevExporter;
                // Version 4 selects CDatevXML and version 5 selects CDatevXML50; every other value
                // selects CDatevXML60. All three get the same constructor arguments.
                if (base.Context.SystemContext.Data.DATEV_UO_Version == 4)
                {
                    _datevExporter = new CDatevXML(this.Context.MandantContext.Data, _StackManager.ExternFibu, _exportAsDatevXml.ExportDir, xmlfilepattern, true, xmlExpSettings);
                }
                else if (base.Context.SystemContext.Data.DATEV_UO_Version == 5)
                {
                    _datevExporter = new CDatevXML50(this.Context.MandantContext.Data, _StackManager.ExternFibu, _exportAsDatevXml.ExportDir, xmlfilepattern, true, xmlExpSettings);
                }
                else
                {
                    _datevExporter = new CDatevXML60(this.Context.MandantContext.Data, _StackManager.ExternFibu, _exportAsDatevXml.ExportDir, xmlfilepattern, true, xmlExpSettings);
                }


                List<CFolder> FolderArr = new List<CFolder>();
                List<CCapUDDocument> capDocArr = new List<CCapUDDocument>();
                string warningHtmlTable;
                List<CCapUDDocument> warningDocArr;
                bool exportAll = true;
                // The folder list is filled only for the folder case, and the document list only
                // for the document case.
                if (nodeType == UAContainerType.Folder)
                {
                    foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                    {
                        FolderArr.Add(_StackManager.GetFolderFromID(utn.Key));

                    }
                }

                capDocArr = new List<CCapUDDocument>();

                if (nodeType == UAContainerType.Document)
                {
                    foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
                    {
                        capDocArr.Add(_StackManager.GetDocumentFromID(utn.Key));
                    }

                }
                // An empty month or year is passed as 0. Of the stack, folder list and document
                // list, only the one matching nodeType is passed; the other two are null.
                var infosTuple = CdatevXMLExportSettings.GetDatevExportWarnTxt(this._StackManager.SystemContext.Data.GetBaseSystemContext(), string.IsNullOrEmpty(month) ? 0 : int.Parse(month), string.IsNullOrEmpty(year) ? 0 : int.Parse(year),
                        nodeType == UAContainerType.Stack ? this._stapel : null, nodeType == UAContainerType.Folder ? FolderArr : null, nodeType == UAContainerType.Document ? capDocArr : null);
                warningHtmlTable = infosTuple.Item1;
                warningDocArr = infosTuple.Item2;
                // The warning dialog appears only when a warning table was produced. Cancel
                // aborts, and otherwise the user's choice decides exportAll. Without warnings,
                // exportAll stays true.
                if (!string.IsNullOrEmpty(warningHtmlTable))
                {
                    DlgExportDatevXmlWarn dlg = new DlgExportDatevXmlWarn(this._StackManager.SystemContext.Data.GetBaseSystemContext(), warningHtmlTable, warningDocArr);
                    if (dlg.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                    exportAll = dlg.GetExportAll();
                }

                // From here on, every early return sets the cursor back to Default before leaving.
                this.Cursor = Cursors.WaitCursor;
                switch (nodeType)
                {
                    case UAContainerType.Stack:
                        // A second, database-based warning for the stack is built from its Guid,
                        // the connection string and the DATEV version. Any answer other than Yes
                        // aborts the export.
                        String message = CDatevXMLonline_Helper.GetWarningMsg4Stack(_stapel.Guid, base.Context.SystemContext.Data.DBContext.ConnStrUD, base.Context.SystemContext.Data.DATEV_UO_Version);
                        if (!String.IsNullOrEmpty(message))
                        {
                            // All three branches use the text of the stack menu item as the
                            // caption of this question.
                            if (System.Windows.Forms.MessageBox.Show(message + Environment.NewLine + Environment.NewLine + "Möchten Sie trotzdem fortfahren?", tsmiExporAsDatevXml_Stack.Text,
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) != DialogResult.Yes)
                            {

                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                        // When exportAll is false, only the documents from the warning dialog are
                        // exported, whichever container type was chosen.
                        if (exportAll)
                        {

                            _datevExporter.ExpStapel(_stapel);
                        }
                        else
                        {
                            _datevExporter.ExpDocuments(warningDocArr.ToArray());

                        }
                        break;
                    case UAContainerType.Folder:
                        // The folder warning is built from the selection dictionary's keys, which
                        // are the folder ids.
                        String message1 = CDatevXMLonline_Helper.GetWarningMsg4FolderArr(m_dicSelectedFolderExtra.Keys.ToArray(), base.Context.SystemContext.Data.DBContext.ConnStrUD, base.Context.SystemContext.Data.DATEV_UO_Version);
                        if (!String.IsNullOrEmpty(message1))
                        {
                            if (System.Windows.Forms.MessageBox.Show(message1 + Environment.NewLine + Environment.NewLine + "Möchten Sie trotzdem fortfahren?", tsmiExporAsDatevXml_Stack.Text,
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) != DialogResult.Yes)
                            {

                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                        if (exportAll)
                        {
                            _datevExporter.ExpFolders(FolderArr.ToArray());
                        }
                        else
                        {
                            _datevExporter.ExpDocuments(warningDocArr.ToArray());
                        }
                        break;

                    case UAContainerType.Document:
                        // The document warning is built from the document selection keys, in the
                        // same way as the folder case.
                        String message2 = CDatevXMLonline_Helper.GetWarningMsg4DocArr(this.m_dicSelectedDocumentsExtra.Keys.ToArray(), base.Context.SystemContext.Data.DBContext.ConnStrUD, base.Context.SystemContext.Data.DATEV_UO_Version);
                        if (!String.IsNullOrEmpty(message2))
                        {
                            if (System.Windows.Forms.MessageBox.Show(message2 + Environment.NewLine + Environment.NewLine + "Möchten Sie trotzdem fortfahren?", tsmiExporAsDatevXml_Stack.Text,
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) != DialogResult.Yes)
                            {

                                this.Cursor = Cursors.Default;
                                return;
                            }
                        }
                        if (exportAll)
                        {
                            _datevExporter.ExpDocuments(capDocArr.ToArray());
                        }
                        else
                        {
                            _datevExporter.ExpDocuments(warningDocArr.ToArray());
                        }
                        break;
                }
                // The exporter is also used through IDatevExportLoging to fetch the report text
                // and the path of the details log.
                var exportLoging = _datevExporter as IDatevExportLoging;
                expreslt = exportLoging.GetReport();
                var msg_title = string.Format(Thmb.Properties.Resources.MSGCAP_ResulExportXML, Application.ProductName);
                var latsDetailsLogPath = exportLoging.GetFilePath_LatsDetailsLog4Usr();
                // The detailed dialog is chosen when not every document was exported, for example
                // 8 out of 10, or when the exporter logged warnings. The full details log is read
                // only if its path is non-empty.
                if (_datevExporter.ExportedDocCounter != _datevExporter.ToExportedDocCounter || exportLoging.HasExpWarnings())
                {
                    if (!String.IsNullOrEmpty(latsDetailsLogPath))
                    {
                        DetailMessageBox.ShowSizableWithDetails(expreslt, msg_title, MessageBoxButtons.OK, MessageBoxIcon.Information, true, File.ReadAllText(latsDetailsLogPath));
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(this,expreslt, msg_title,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(this,expreslt, msg_title,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                // The cursor is reset only after the result message has been closed.
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// SAP CSV export with the same CheckBeforDocProcessing gate as the DATEV export. It builds
        /// arrays of folders or documents from the selection, runs CExportExternCsvSAP, and reports
        /// either its error message or the exported count.
        /// </summary>
        private void ExportAsCsvSap(UAContainerType nodeType)
        {
            if (!CheckBeforDocProcessing(nodeType))
            {
                return;
            }

            CExportExternCsvSAP _sapExporter;
            _sapExporter = new CExportExternCsvSAP(this.Context.MandantContext);
            this.Cursor = Cursors.WaitCursor;
            Dictionary<string, UltraTreeNode> m_dicSelectedExtra = new Dictionary<string, UltraTreeNode>();
            // The index i is shared by whichever branch runs. Each array is sized to its
            // dictionary's Count, so every selected entry gets exactly one slot.
            int i = 0;
            switch (nodeType)
            {
                case UAContainerType.Stack:
                    _sapExporter.ExpStapel(_stapel);
                    break;

                case UAContainerType.Folder:
                    CFolder[] cFolderArr = new CFolder[m_dicSelectedFolderExtra.Count];
                    foreach (UltraTreeNode utn in m_dicSelectedFolderExtra.Values)
                    {
                        cFolderArr[i] = _StackManager.GetFolderFromID(utn.Key);
                        i += 1;
                    }
                    _sapExporter.ExpFolders(cFolderArr);
                    break;

                case UAContainerType.Document:
                    CCapUDDocument[] cDocArr = new CCapUDDocument[m_dicSelectedDocumentsExtra.Count];
                    foreach (UltraTreeNode utn in m_dicSelectedDocumentsExtra.Values)
                    {
                        cDocArr[i] = _StackManager.GetDocumentFromID(utn.Key);
                        i += 1;
                    }
                    _sapExporter.ExpDocuments(cDocArr);
                    break;
            }

            this.Cursor = Cursors.Default;
            // An error message counts as present only if something other than spaces remains. Its
            // caption removes the underscores from the ExportArt name, while the information
            // messages replace them with hyphens.
            if (_sapExporter.ErrorMessage.Replace(" ", "") != "")
            {
                this.Context.SystemContext.Resources.MessageBox.Show(_sapExporter.ErrorMessage, _sapExporter.ExportArt.ToString().Replace("_", ""),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else
            {
                if (_sapExporter.ExportedDocCounter == 0)
                {
                    this.Context.SystemContext.Resources.MessageBox.Show(string.Format("Es wurden keine Heftungen exportiert!", _sapExporter.ExportedDocCounter), _sapExporter.ExportArt.ToString().Replace("_", "-"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // For example, an ExportedDocCounter of 3 and a ToExportedDocCounter of 5 give
                    // "Es wurden 3 Heftungen von 5 Heftungen exportiert!".
                    this.Context.SystemContext.Resources.MessageBox.Show(string.Format("Es wurden {0} Heftungen von {1} Heftungen exportiert!", _sapExporter.ExportedDocCounter, _sapExporter.ToExportedDocCounter), _sapExporter.ExportArt.ToString().Replace("_", "-"),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
        }

        /// <summary>
        /// This is the menu entry point for the SAP CSV export, and it always exports the whole
        /// stack.
        /// </summary>
        private void tsmiExportAsSapCSV_Stack_Click(object sender, EventArgs e)
        {
            this.ExportAsCsvSap(UAContainerType.Stack);
        }


    }
}
