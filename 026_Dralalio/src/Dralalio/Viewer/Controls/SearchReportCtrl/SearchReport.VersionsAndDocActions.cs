/*
 * Handles what users do with the result grids of the search report. Double click or Enter opens a
 * document. Delete removes the selected documents after a check for chain links. The grid can be
 * exported to PDF, and a version sub-grid shows the other versions of the selected document. The
 * file also builds an in-memory result table for project searches. It prints, checks out, edits,
 * publishes or routes selected documents, and starts an external workflow tracker. Most actions
 * read the first column or the UID_THIS cell of the selected rows in m_PopupOwner or TrefferListe,
 * then raise DocSelected, open a dialog or call the archive layer. The PDF menu handlers set
 * bOnlySel, and the exporters' RowExporting handlers read it to drop unselected rows. Version
 * report state is kept in bEnableVersionReport and m_lastVersionDocUID, so selecting the same base
 * UID again reuses the grid that is already bound.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;
using System.Drawing.Imaging;

using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.DocumentExport;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.Printing.Platform;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;

using Dralalio.Common;
using list = System.Collections.Generic;
using Dralalio.History;
using Dralalio.UACommon.Util;
using Dralalio.ProjektFinanz;
using UAManagement.Archiv;
using common_cs;
using common_cs.GUIControls;
using common_cs.Handle;
using UAManagement.Viewer;
using UACommonUD;
using BLU_Codes = Dralalio.Common.CHistoryBase.BLU_CODES;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using Dralalio.UniCmd.ServiceContracts;
using WCF_Assistent;
using UADokInfoBase = Dralalio.Common.UADocInfoBase;
using Dralalio.Viewer.Controls.DokumentInformationCtrl;
using System.Runtime.ExceptionServices;
using Dralalio.UACommon.Dlg;
using WiedervorlageRest.Inf.DataTypes;
using UA_DOK_INFO = WiedervorlageRest.Inf.DataTypes.UA_DOK_INFO;
using UniRestECMDA4DV;
using UniRestECMDA4DV.Models.Workflow;
using UniRestECMDA4DV.Models.ECM;
using UACommonDlg;
using UACommon.Workflow;
using global::UACommon;
using global::UACommonDlg;
using UA_StsMgmt.Viewer;
using UA_StsMgmt.Common;
using Dralalio.UACommon;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    public partial class SearchReport : UVComponent
    {
        /// <summary>
        /// Raises DocSelected with the text of the first column of band 0 in the first selected
        /// row. The DoubleClickRow event of the sending grid is switched off while the subscribers
        /// run and switched back on afterwards.
        /// </summary>
        private void UltraGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;
            ultraGrid.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.DoubleClickRow, false);

            if (ultraGrid.Selected.Rows.Count == 0) return;

            UltraGridColumn col = ultraGrid.DisplayLayout.Bands[0].Columns[0];

            // Only the first selected row is used, even when several rows are selected.
            String strDocUI = ultraGrid.Selected.Rows[0].GetCellText(col);

            if (DocSelected != null && b)
            {
                // Every DocSelected raise in this file passes false as the second argument.
                var e2 = new DocSelectedEventArgs(strDocUI, false);
                DocSelected(this, e2);
            }

            ultraGrid.EventManager.SetEnabled(Infragistics.Win.UltraWinGrid.GridEventIds.DoubleClickRow, true);
        }

        /// <summary>
        /// Does the same lookup as the row double-click handler, but always against TrefferListe,
        /// whatever the sender is. It does not switch off any event and checks no extra flag.
        /// </summary>
        private void UltraGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (TrefferListe.Selected.Rows.Count == 0) return;

            UltraGridColumn col = TrefferListe.DisplayLayout.Bands[0].Columns[0];

            String strDocUI = TrefferListe.Selected.Rows[0].GetCellText(col);

            if (DocSelected != null)
            {
                var e2 = new DocSelectedEventArgs(strDocUI, false);
                DocSelected(this, e2);
            }
        }

        private void TrefferListe_BeforeBandHiddenChanged(object sender, BeforeBandHiddenChangedEventArgs e)
        {
        }

        /// <summary>
        /// When bOnlySel is set, each exported print row is mapped back to its row in m_PopupOwner
        /// and cancelled if that row is not selected, so only the selection reaches the Excel file.
        /// </summary>
        private void ultraGridExcelExporter1_RowExporting(object sender, Infragistics.Win.UltraWinGrid.ExcelExport.RowExportingEventArgs e)
        {
            if (bOnlySel)
            {
                UltraGridRow row = m_PopupOwner.GetRowFromPrintRow(e.GridRow);
                if (row.Selected == false)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Exports every row of m_PopupOwner to a PDF file chosen by the user, then starts a
        /// process on the saved file.
        /// </summary>
        private void alleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog1.Title = "PDF-Export";
            saveFileDialog1.Filter = "PDF (*.pdf)|*.pdf";
            // For any OEM setting other than the enum's default value, the dialog restores the
            // previous current directory when it closes.
            if (Context.SystemContext.Data.OEM != default(UAManagement.OEM_TYPE))
            {
                saveFileDialog1.RestoreDirectory = true;
            }

            DialogResult dlgResult = saveFileDialog1.ShowDialog();
            // bOnlySel is cleared before the export so that the RowExporting handlers let every
            // row through. It is cleared even when the dialog is cancelled.
            bOnlySel = false;
            if (dlgResult == DialogResult.OK)
            {
                ultraGridDocumentExporter1.Export(m_PopupOwner, saveFileDialog1.FileName, GridExportFileFormat.PDF);
                // Only starting the process is guarded here. An exception thrown by the export
                // call above goes up to the caller instead of reaching this message box.
                try
                {
                    var process = new Process();
                    process.StartInfo.FileName = saveFileDialog1.FileName;
                    process.StartInfo.CreateNoWindow = true;
                    if (process.StartInfo.Arguments != null)
                    {
                        process.Start();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same flow as the all-rows PDF export, except that bOnlySel is set to true, so
        /// ultraGridDocumentExporter1_RowExporting cancels every unselected row.
        /// </summary>
        private void selektierteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog1.Title = "PDF-Export";
            saveFileDialog1.Filter = "PDF (*.pdf)|*.pdf";
            if (Context.SystemContext.Data.OEM != default(UAManagement.OEM_TYPE))
            {
                saveFileDialog1.RestoreDirectory = true;
            }

            DialogResult dlgResult = saveFileDialog1.ShowDialog();
            bOnlySel = true;
            if (dlgResult == DialogResult.OK)
            {
                ultraGridDocumentExporter1.Export(m_PopupOwner, saveFileDialog1.FileName, GridExportFileFormat.PDF);
                try
                {
                    var process = new Process();
                    process.StartInfo.FileName = saveFileDialog1.FileName;
                    process.StartInfo.CreateNoWindow = true;
                    if (process.StartInfo.Arguments != null)
                    {
                        process.Start();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Applies the selection filter to the PDF document export. Each print row is mapped back
        /// to its grid row in m_PopupOwner, and the row is skipped when bOnlySel is set and that
        /// grid row is not selected.
        /// </summary>
        private void ultraGridDocumentExporter1_RowExporting(object sender, Infragistics.Win.UltraWinGrid.DocumentExport.RowExportingEventArgs e)
        {
            if (bOnlySel)
            {
                UltraGridRow row = m_PopupOwner.GetRowFromPrintRow(e.GridRow);
                if (row.Selected == false)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Forwards each command key to UltraGrid_KeyPress for whichever of the two grids has
        /// focus, then lets the base class handle the key as usual. Casting Keys to char keeps only
        /// the low 16 bits, so Keys.Enter (13) becomes '\r' and Keys.Delete (46) becomes '.', which
        /// match the switch cases below. Modifier bits such as Control (0x20000) are dropped, so
        /// Ctrl+Enter also arrives as Enter.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (TrefferListe.Focused)
                UltraGrid_KeyPress(TrefferListe,
                new KeyPressEventArgs((char)keyData));
            else if (versionReport.Focused)
                UltraGrid_KeyPress(versionReport,
                new KeyPressEventArgs((char)keyData));

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Enter raises DocSelected for the first column of the first selected row, the same as a
        /// double click. Delete passes the grid to OnKeyPressDelete, and every other key is
        /// ignored.
        /// </summary>
        private void UltraGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid = (Infragistics.Win.UltraWinGrid.UltraGrid)sender;

            switch (e.KeyChar)
            {
                case (char)Keys.Enter:
                    {
                        if (ultraGrid.Selected.Rows.Count == 0) return;

                        UltraGridColumn col = ultraGrid.DisplayLayout.Bands[0].Columns[0];

                        String strDocUI = ultraGrid.Selected.Rows[0].GetCellText(col);

                        if (DocSelected != null)
                        {
                            var e2 = new DocSelectedEventArgs(strDocUI, false);
                            DocSelected(this, e2);
                        }
                        break;
                    }
                case (char)Keys.Delete:
                    OnKeyPressDelete(ultraGrid);
                    break;
            }
        }

        /// <summary>
        /// Gates OnKeyPressDelete: while it is false, the Delete key does nothing.
        /// </summary>
        public bool AllowDeleteDocument
        {
            get
            {
                return _AllowDeleteDocument;
            }
            set
            {
                _AllowDeleteDocument = value;
            }
        }
        /// <summary>
        /// Deletes the document of every selected row through the archive once the user confirms.
        /// It first warns when any selected document appears as predecessor or successor in
        /// SYS_CHAIN_DOCUMENTS. Being virtual, a derived report can replace the whole deletion
        /// flow.
        /// </summary>
        protected virtual void OnKeyPressDelete(Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid)
        {
            if (!_AllowDeleteDocument)
                return;

            if (ultraGrid.Selected.Rows.Count < 1)
                return;

            string sVerknuepfung = string.Empty;
            bool hasVerknuepfung = false;
            // One connection serves the link check for all selected rows. It is disposed before
            // the confirmation dialog is shown.
            using (OdbcConnection connection = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                connection.Open();

                for (int i = 0; i < ultraGrid.Selected.Rows.Count; i++)
                {
                    var uidThis = ultraGrid.Selected.Rows[i].Cells["UID_THIS"].Text;
                    // Both positional ODBC parameters get the same UID, so a document counts as
                    // linked when it is at either end of a chain entry. The parameter names are
                    // empty because ODBC binds by position.
                    using (var command = new OdbcCommand("select count(*) from SYS_CHAIN_DOCUMENTS where  PREDECESSOR = ? or SUCCESSOR = ?", connection))
                    {
                        command.Parameters.AddWithValue(string.Empty, uidThis);
                        command.Parameters.AddWithValue(string.Empty, uidThis);
                        int iCount;
                        // TryParse guards against a scalar that does not parse as an integer. The
                        // loop stops at the first linked document because one hit is enough for
                        // the warning.
                        hasVerknuepfung = int.TryParse(command.ExecuteScalar().ToString(), out iCount);
                        if (hasVerknuepfung && iCount > 0)
                        {
                            sVerknuepfung = "Die Auswahl enthält ein oder mehrere verlinkten Dokumente!" + Environment.NewLine;
                            break;
                        }
                    }
                }
            }

            // The warning about links is added only when one was found. Button2 (No) is the
            // default, so pressing Enter in the dialog cancels the deletion.
            if (DialogResult.Yes != MessageBox.Show(this, "Die ausgewählten Dokumente werden \ndauerhaft vom Zugriff ausgeschlossen!" + sVerknuepfung + "\n\nSind Sie sicher?", "Dokument löschen", 
                MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2 ))
            {
                return;
            }

            // Deletion runs row by row and stops at the first failure, showing that document's
            // error message. Documents deleted before the failure stay deleted, and the report is
            // refreshed in either case.
            var itemArchiv = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);

            for (int i = 0; i < ultraGrid.Selected.Rows.Count; i++)
            {
                var uidThis = ultraGrid.Selected.Rows[i].Cells["UID_THIS"].Text;
                var bResult = itemArchiv.DeleteArcDocument(uidThis);
                if (!bResult.Result)
                {
                    MessageBox.Show(string.Concat($"", bResult.Error?.ErrorMsg), $"Löschung der Heftung \'{uidThis}\'");
                    break;
                }
            }            
            UpdateSearchReport();
        }

        #region Versions Report

        /// <summary>
        /// Setting this to true at once tries to show versions for the current selection. Setting
        /// it to false only collapses the lower panel and leaves the version grid's data and
        /// m_lastVersionDocUID as they are.
        /// </summary>
        public bool EnableVersionReport
        {
            get
            {
                return bEnableVersionReport;
            }
            set
            {
                bEnableVersionReport = value;
                if (bEnableVersionReport)
                {
                    ShowFirstSelectedDocVersion();
                }
                else
                {
                    splitContainer1.Panel2Collapsed = true;
                }
            }
        }

        private void TrefferListe_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            var eArgs = new DocExportStateChangedEventArgs();
            // The export flags keep their default values when nothing is selected; otherwise
            // export to the other archive depends on allowExportSelDocs2UD, while the Dralalio
            // export is always allowed.
            if (SelectedUID != null && SelectedUID.Count > 0)
            {
                eArgs.unidesExportReady = arc.allowExportSelDocs2UD(SelectedUID);
                eArgs.dralaLioExportReady = true;
            }

            // Both events receive the same argument object, and RawSelectionChanged is raised
            // first.
            RawSelectionChanged?.Invoke(TrefferListe, eArgs);
            DocExportStateChanged?.Invoke(TrefferListe, eArgs);

            // The version panel is shown when the first selected row has child entries
            // (CHILD_COUNT above zero) or when its UID_THIS differs from its UID_BASE. Example: a
            // row with CHILD_COUNT 0 and UID_THIS equal to UID_BASE takes the else branch and
            // collapses the panel. The CHILD_COUNT cell must hold a decimal for the unboxing cast
            // to work.
            if (TrefferListe.Selected.Rows.Count > 0 && TrefferListe.Selected.Rows[0].Cells != null &&
                ((decimal)TrefferListe.Selected.Rows[0].Cells["CHILD_COUNT"].Value > 0 || 
                !String.Equals(TrefferListe.Selected.Rows[0].Cells["UID_THIS"].Value.ToString(),
                TrefferListe.Selected.Rows[0].Cells["UID_BASE"].Value.ToString())))
            {
                ShowFirstSelectedDocVersion();
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                // Clearing the cache key makes ShowVersionReport query again for the next
                // selection instead of reusing the old grid contents.
                m_lastVersionDocUID = "";
                versionReport.DataSource = null;
            }
        }

        /// <summary>
        /// Returns false when the version report is disabled or nothing is selected. Otherwise it
        /// loads versions keyed by the UID_BASE text of the first selected row and returns true,
        /// even when ShowVersionReport then returns early.
        /// </summary>
        private bool ShowFirstSelectedDocVersion()
        {
            if (!bEnableVersionReport) 
                return false;
            if (TrefferListe.Selected.Rows.Count == 0) 
                return false;
            UltraGridColumn col = TrefferListe.DisplayLayout.Bands[0].Columns["UID_BASE"];
            string docUIDBase = TrefferListe.Selected.Rows[0].GetCellText(col);
            ShowVersionReport(docUIDBase);
            return true;
        }

        /// <summary>
        /// m_lastVersionDocUID acts as a one-entry cache. For the same base UID the database is not
        /// queried again; the panel's visibility is recomputed from the rows already bound, and at
        /// least two rows are needed to show it.
        /// </summary>
        private void ShowVersionReport(string docUIDBase)
        {
            if (!bEnableVersionReport) return;
            // In project-dependence mode no version report is loaded at all.
            if (m_bPojectDependence == true) return;
            if (m_lastVersionDocUID == docUIDBase)
            {
                if (versionReport.Rows.Count < 2)
                {
                    splitContainer1.Panel2Collapsed = true;
                    return;
                }
                splitContainer1.Panel2Collapsed = false;

                return;
            }

            // The cache key is set before the query runs. If the query returns null or fewer than
            // two rows, the same base UID is not queried again until the key is cleared.
            m_lastVersionDocUID = docUIDBase;

            FelderbeschrBase[] colsSysSuchtabVersionReport;
            FelderbeschrBase[] colsCustom = null;
            // In a non-default search mode, the columns come from the custom mask definition read
            // from the database, and colsCustom is passed on to BindDataGrid. Otherwise the
            // current FelderBeschr list is used and colsCustom stays null.
            if (_SearchMode != default(SEARCH_MODE))
            {
                using (OdbcConnection conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    conn.Open();
                    GetAllCustomMaskFields(out colsCustom, out colsSysSuchtabVersionReport, conn);
                }
            }
            else
            {
                colsSysSuchtabVersionReport = FelderBeschr.ToArray();
            }

            SuchTabTypedExt tabSearchVersionReport = CreateSysSuchTabForRevison(colsSysSuchtabVersionReport, docUIDBase);

            if (tabSearchVersionReport == null) return;

            // With fewer than two rows the panel stays collapsed, and the grid keeps whatever data
            // was bound before.
            if (tabSearchVersionReport.Rows.Count < 2)
            {
                splitContainer1.Panel2Collapsed = true;
                return;
            }

            splitContainer1.Panel2Collapsed = false;

            BindDataGrid(versionReport, tabSearchVersionReport, colsCustom);
        }


        /// <summary>
        /// Builds a search table limited to SYS_SUCHTAB rows that share the given UID_BASE, capped
        /// at the user's VIEW_MAXTREFFER and using the user's global search settings. Being
        /// virtual, it lets a derived report supply its own version query.
        /// </summary>
        protected virtual SuchTabTypedExt CreateSysSuchTabForRevison(FelderbeschrBase[] resultColumns, string docUIDBase)
        {
            SuchTabTypedExt tabVersionReports = new SuchTabTypedExt(resultColumns, null,
                $"SYS_SUCHTAB.UID_BASE='{docUIDBase}'",
                Context.UserContext.Data.VIEW_MAXTREFFER, true,
                common_cs.STT_GLB_SETTINGS.FromUserContext(Context.UserContext), false);

            return tabVersionReports;
        }
        #endregion Versions Report

        private void versionReport_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
        }

        #region createProjectDocsSearchDataTable
        /// <summary>
        /// Creates the schema of the in-memory table that TrefferListe uses as its data source for
        /// project searches. It has ten string columns plus CHILD_COUNT as a decimal, the type the
        /// selection handler unboxes. The names must match those used by addProjectDocument and by
        /// the grid handlers (UID_THIS, UID_BASE, ARO, CHILD_COUNT).
        /// </summary>
        private void createProjectDocsSearchDataTable()
        {
            string KeyUID_THIS = "UID_THIS";
            string KeyUID_HEFT = "UID_HEFT";
            string KeyUID_BASE = "UID_BASE";
            string KeyA_Datum = "A_Datum";
            string KeyA_Name = "A_Name";
            string KeyA_Zeit = "A_Zeit";
            string KeyArchiv = "Archiv";
            string KeyRegal = "Regal";
            string KeyOrdner = "Ordner";
            string KeyChild_Count = "CHILD_COUNT";
            string KeyAro = "ARO";

            List<string> listKeys = new List<string>();
            listKeys.Add(KeyUID_THIS);
            listKeys.Add(KeyUID_HEFT);
            listKeys.Add(KeyUID_BASE);
            listKeys.Add(KeyA_Name);
            listKeys.Add(KeyA_Datum);
            listKeys.Add(KeyA_Zeit);
            listKeys.Add(KeyArchiv);
            listKeys.Add(KeyRegal);
            listKeys.Add(KeyOrdner);
            listKeys.Add(KeyAro);

            DataTable dtProjDocTable = new DataTable("SYS_SUCHTAB");

            foreach (string val in listKeys)
            {
                dtProjDocTable.Columns.Add(val, typeof(string));
            }
            dtProjDocTable.Columns.Add(KeyChild_Count, typeof(decimal));

            // This field must be set before searchProjektDocuments or addProjectDocument runs,
            // since both use the table without creating it.
            m_dtProjectDocsSearch = dtProjDocTable;
        }
        #endregion

        #region addProjectDocument
        /// <summary>
        /// Appends one row to m_dtProjectDocsSearch. The keys repeat the column names set up in
        /// createProjectDocsSearchDataTable, and any name that does not match makes the DataRow
        /// indexer throw ArgumentException.
        /// </summary>
        private void addProjectDocument(string strUID_THIS, string strUID_HEFT, string strUID_BASE, string strA_Datum, string strA_Name, string strA_Zeit, string strArchiv, string strRegal, string strOrdner, decimal nChild_Count, string strAro)
        {
            string KeyUID_THIS = "UID_THIS";
            string KeyUID_HEFT = "UID_HEFT";
            string KeyUID_BASE = "UID_BASE";
            string KeyA_Datum = "A_Datum";
            string KeyA_Name = "A_Name";
            string KeyA_Zeit = "A_Zeit";
            string KeyArchiv = "Archiv";
            string KeyRegal = "Regal";
            string KeyOrdner = "Ordner";
            string KeyChild_Count = "CHILD_COUNT";
            string KeyAro = "ARO";

            DataRow newRow = m_dtProjectDocsSearch.NewRow();
            newRow[KeyUID_THIS] = strUID_THIS;
            newRow[KeyUID_HEFT] = strUID_HEFT;
            newRow[KeyUID_BASE] = strUID_BASE;
            newRow[KeyA_Name] = strA_Name;
            newRow[KeyA_Datum] = strA_Datum;
            newRow[KeyA_Zeit] = strA_Zeit;
            newRow[KeyArchiv] = strArchiv;
            newRow[KeyRegal] = strRegal;
            newRow[KeyOrdner] = strOrdner;
            newRow[KeyChild_Count] = nChild_Count;
            newRow[KeyAro] = strAro;

            m_dtProjectDocsSearch.Rows.Add(newRow);
        }
        #endregion

        #region searchProjektDocuments
        /// <summary>
        /// Replaces the result grid's contents with the documents of a project, matched by number
        /// or by the formatted project label, newest first. It switches the control into project
        /// mode: field descriptions are cleared, the tracking menu is hidden, the version report is
        /// turned off and m_bWasInProjectMode is set. Errors are shown in a message box, and any
        /// rows read before the failure are still bound and counted.
        /// </summary>
        public void searchProjektDocuments(int iProjectNumber, string strProjectName)
        {
            FelderBeschr.Clear();

            verfolgenToolStripMenuItem.Visible = false;
            EnableVersionReport = false;
            m_bWasInProjectMode = true;
            versionReport.DataSource = null;
            ClearSelected();

            TrefferListe.DataSource = null;
            // The existing table is reused; rows from the previous project search are removed
            // before the grid is bound again below.
            m_dtProjectDocsSearch.Rows.Clear();

            OdbcConnection conn = null;
            OdbcCommand myCommand = null;
            OdbcDataReader myReader = null;
            // The folder table name is built from the user's abbreviation in upper case. For
            // example, the abbreviation ab gives AB_ORDNER.
            string strOrdnerTable = string.Format("{0}_ORDNER", Context.UserContext.Data.StrKuerzel.ToUpper());
            try
            {
                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                StringBuilder sb = new StringBuilder();

                sb.Append(string.Format("SELECT SYS_SUCHTAB.UID_THIS, SYS_SUCHTAB.ARO as STARO, SYS_SUCHTAB.CHILD_COUNT as CCOUNT, SYS_SUCHTAB.UID_HEFT,  SYS_SUCHTAB.UID_BASE, SYS_SUCHTAB.A_NAME, SYS_SUCHTAB.A_DATUM, SYS_SUCHTAB.A_ZEIT, ARCHIVE.BESCHR AS AB, REGALE.BESCHR AS RB, {0}.BESCHR AS OB ", strOrdnerTable));
                // A row matches when PROJ_NR equals the first parameter or PROJ_BEZ equals the
                // second. Both markers are bound by position below, in that order.
                sb.Append(string.Format("FROM ((((SYS_DMS_PRUEF inner join  {0} on ((SYS_DMS_PRUEF.PROJ_NR= ? or SYS_DMS_PRUEF.PROJ_BEZ = ?) and SYS_DMS_PRUEF.ARO = {0}.ARO)) ", strOrdnerTable));
                sb.Append(string.Format("inner join SYS_SUCHTAB on (SYS_SUCHTAB.UID_THIS = SYS_DMS_PRUEF.U_ID)) "));
                sb.Append(string.Format("inner join ARCHIVE on({0}.ANAME= ARCHIVE.ANAME)) ", strOrdnerTable));
                sb.Append(string.Format("inner join REGALE on ({0}.RNAME = REGALE.RNAME)) order by SYS_SUCHTAB.A_DATUM desc, SYS_SUCHTAB.A_ZEIT desc", strOrdnerTable));

                myCommand = new OdbcCommand(sb.ToString(), conn);
                myCommand.Parameters.AddWithValue(string.Empty, iProjectNumber);
                // The label parameter has the form "[number] - name". For example, project 42
                // named Halle gives "[42] - Halle".
                myCommand.Parameters.AddWithValue(string.Empty, string.Format("[{0}] - {1}", iProjectNumber, strProjectName));

                conn.Open();
                myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    // A child count that is missing or not numeric becomes 0. The version panel
                    // then stays collapsed unless UID_THIS differs from UID_BASE.
                    decimal dChild_Count = 0;
                    decimal.TryParse(myReader["CCOUNT"].ToString(), out dChild_Count);

                    string strUID_THIS = myReader["UID_THIS"].ToString();
                    string strUID_HEFT = myReader["UID_HEFT"].ToString();
                    string strUID_BASE = myReader["UID_BASE"].ToString();

                    // The date is reduced to a short date string in the current culture. A value
                    // that cannot be converted throws, which ends the read loop through the catch
                    // block.
                    string strDatum = Convert.ToDateTime(myReader["A_DATUM"].ToString()).Date.ToShortDateString();

                    addProjectDocument(strUID_THIS, strUID_HEFT, strUID_BASE,
                        strDatum, myReader["A_NAME"].ToString(), myReader["A_ZEIT"].ToString(), myReader["AB"].ToString(), myReader["RB"].ToString(), myReader["OB"].ToString(),
                        dChild_Count, myReader["STARO"].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Projektsuche", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Reader, command and connection are released in this order whether or not the
                // query failed.
                if (myReader != null)
                {
                    myReader.Close();
                    myReader.Dispose();
                }
                if (myCommand != null)
                {
                    myCommand.Cancel();
                    myCommand.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            // The grid is bound after the cleanup, so it shows the rows collected so far even when
            // the query failed.
            TrefferListe.DataSource = m_dtProjectDocsSearch;
            PrepareColumns(TrefferListe, null);

            if (SearchCompleted != null)
            {
                // The hit count is taken from the rows of the first band of the grid just bound.
                var e = new SearchCompletedEventArgs(TrefferListe.DisplayLayout.Bands[0].Layout.Rows.Count);
                SearchCompleted(this, e);
            }
        }
        #endregion

        private void systemfelderAnzeigenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Inverts the menu item's current check state and passes the result to
            // ShowSystemFields.
            ShowSystemFields = ! systemfelderAnzeigenToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Casts the print mode number stored for the user straight to PrintingModus.
        /// </summary>
        private PrintingModus GetPrintFilterFromUserIni()
        {
            return (PrintingModus)Context.UserContext.Data.UA_PrintModus;
        }

        /// <summary>
        /// Prints the documents selected in m_PopupOwner. Each one is fetched from the archive into
        /// its own folder DEF_TMP\ARCVIEW\PRINT\&lt;uid&gt;, all of them go to the printer in one
        /// batch, and the folders are deleted afterwards.
        /// </summary>
        private void markierteDruckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var PrintingModus = Dralalio.Common.Dlg.DlgPrintOptionss.GetUserPrintFilterSettings(Context.UserContext, Modul, false, false);

            var arc = new Dralalio.Common.Archive(Context.SystemContext, Context.UserContext);

            List<UADocument> listADokuProtocols = new List<UADocument>();
            foreach (var sUid in GetSelectedUIDFromGrid(m_PopupOwner))
            {
                // One folder per UID keeps the fetched files of different documents apart and lets
                // the cleanup remove each folder with everything in it.
                string sDocPath = string.Format("{0}\\ARCVIEW\\PRINT\\{1}", Context.UserContext.Data.DEF_TMP, sUid);
                UADocument tempDoc = arc.GetDocument(sUid, sDocPath);

                tempDoc.DocPath = sDocPath;

                listADokuProtocols.Add(tempDoc);
            }

            var pri = new Dralalio.UACommonUD.UADocPrinter.CPrinter(Context.UserContext, PrintingModus, null, this.Handle, this.Modul);
            pri.ExpDocuments(listADokuProtocols.ToArray());

            System.Threading.Thread.Sleep(1000); // In order to allow printing to finish before deleting the files
            foreach (var doc in listADokuProtocols)
            {
                try
                {
                    System.IO.Directory.Delete(doc.DocPath, true);
                }
                catch (Exception ex)
                {
                    // If the first delete fails, it is retried up to five more times, one second
                    // apart. A folder that stays locked is left in place without a message.
                    for (int i = 0; i < 5; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        try
                        {
                            System.IO.Directory.Delete(doc.DocPath, true);
                            break;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void eincheckenToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void ausscheckenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Check-out works on exactly one selected row; with no rows or several rows the menu
            // item does nothing.
            if (m_PopupOwner.Selected.Rows.Count == 1)
            {
                var sUid = m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Text;

                ShowCheckOutSelectedDoc(sUid);
            }
        }
        /// <summary>
        /// Zeigt den Dialog für Check-In/Out an
        /// </summary>
        public void ShowCheckOutSelectedDoc(string sDocUID)
        {
            // The check-in/out dialog is shown only when LoadData reports success for the
            // document.
            var dlg = new Dralalio.UACommonDlg.DlgCheckInOut();
            if (dlg.LoadData(sDocUID, Context.SystemContext, Context.UserContext))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the wait cursor while the single selected document's UID is passed to
        /// HVExternStarter.LockAndStartHVExtern. With any other number of selected rows, it only
        /// switches the cursor and back.
        /// </summary>
        private void heftungBearbeitenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (m_PopupOwner.Selected.Rows.Count == 1)
            {
                var sUid = m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Text;

                Dralalio.UACommon.HVExternStarter.LockAndStartHVExtern(sUid, Context.UserContext);
            }


            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void tsmiOrginale_Click(object sender, EventArgs e)
        {
            // Reuses the control's shared conn field: it reopens the connection when it exists but
            // is not open, or creates and opens it on first use. The connection stays open after
            // the dialog closes.
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }
            }
            else
            {
                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            // The origin record for FirstSelectedUID is looked up over that connection and shown
            // modally, owned by this control.
            var dlg = new Dralalio.UACommonDlg.DlgOrigins(Dralalio.UACommonUD.CSysOrigin.GetById(FirstSelectedUID, conn), Context.UserContext);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Datei(en) hinzufügen - erstellt zu einer vorhandenen Heftung eine neue Archivierung mit der Information
        /// </summary>
        private void dateiHinzufügenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Multiselect lets several files be added to the first selected document in a single
            // AddFile2ArcDok call.
            var o = new OpenFileDialog();

            o.Multiselect = true;
            if (o.ShowDialog(this) == DialogResult.OK)
            {
                var result = arc.AddFile2ArcDok(o.FileNames, FirstSelectedUID);

                // OK and PAGE_CREATION_ERROR have their own messages; any other status is shown by
                // its enum name.
                switch (result.Status)
                {
                    case Archive.ArchiveNewDocumentResult.OK:
                        MessageBox.Show("Archivierung erfolgreich", "Datei hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    case Archive.ArchiveNewDocumentResult.PAGE_CREATION_ERROR:
                        MessageBox.Show("Die Datei konnte nicht hinzugefügt werden.", "Datei hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show($"Die neue Heftung konnte nicht archiviert werden. [{result.Status.ToString()}] ", "Datei hinzufügen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;

                }
            }
        }

        private void tsmi_workflowAnsicht_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Startet den Workflowtracker (eingetragen unter der Bririvan.ini EXE->WORKFLOWTRACKER)
        /// </summary>
        /// <param name="sInstanceId"> Die UID der Workflow-Instanz die bearbeitet werden soll</param>
        private void StartWorkflowTracking(string sInstanceId)
        {
            string strExePath = string.Empty;
            strExePath = Context.SystemContext.Data.DirectoryContext.Exe.WORKFLOWTRACKER;

            // When the configured executable does not exist, a message with details about the ini
            // setting is shown and nothing is started.
            if(!System.IO.File.Exists(strExePath))
            {
                string strMessageDetails = string.Empty;
                strMessageDetails = "Bitte überprüfen Sie die Einstellung in der bririvan.ini unter der Sektion \"EXE\" für den Eintrag \"WORKFLOWTRACKER\".";
                DetailMessageBox.Show("Workflowtracker konnte nicht gefunden werden.", "Workflowtracking", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation, true, strMessageDetails, false, true);
                return;
            }

            // The instance UID is wrapped in single quotes, so the UID abc becomes
            // --INSTANCEID='abc'.
            string sArguments = string.Format("--INSTANCEID='{0}'", sInstanceId);

            // A blank instance id skips the start entirely, but only after the executable check
            // above.
            if (!String.IsNullOrWhiteSpace(sInstanceId))
            {
                using (var fuxBox = DlgFuzzyWait.ShowAsyncWhileNotCancelled("Starte Workflowtracking..."))
                {
                    // The wait handle is a named system event whose name is the instance id.
                    // Another process that opens an event with that name can signal it, and
                    // WaitOne blocks until then while the wait dialog is shown.
                    var waitHandler = new EventWaitHandle(false, EventResetMode.AutoReset, sInstanceId);
                    // Reset is needed because the initial state given above applies only when the
                    // named event is newly created. An existing event left signalled would
                    // otherwise release WaitOne at once.
                    waitHandler.Reset();
                    CHelpers.StartProcess(strExePath, sArguments, false);
                    waitHandler.WaitOne();
                }
            }
        }

        /// <summary>
        /// Publishing a deep link works only with exactly one selected row. The dialog gets that
        /// row's UID_THIS with the archive source, the user abbreviation, the web host URI and the
        /// connection string.
        /// </summary>
        private void veröffentlichenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count != 1)
                return;

            DlgPublishDeepLink dlgPub = new DlgPublishDeepLink(m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Text,
                DL_DOC_SOURCE.ARCHIVE,
                Context.UserContext.Data.StrKuerzel,
                Context.SystemContext.Data.UAWebHostUri,
                Context.SystemContext.Data.DBContext.ConnStrUD);
            dlgPub.ShowDialog();
        }

        /// <summary>
        /// Opens the follow-up dialog with target Vorgang for the UID/ARO pairs of all selected
        /// rows. With no selected row it does nothing.
        /// </summary>
        private void alsVorgangToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count < 1)
                return;

            List<DlgWiedervorlageCap.UID_ARO> sammeln = SammelUidAros();

            var dlg = new global::UACommonDlg.DlgWiedervorlageCap(Context.UserContext, sammeln.ToArray(), DlgWiedervorlageCap.WVZIEL.Vorgang);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Collects a UID_THIS/ARO pair for each selected row. Callers must make sure at least one
        /// row is selected, because the first selected row is read before the loop.
        /// </summary>
        List<DlgWiedervorlageCap.UID_ARO> SammelUidAros()
        {
            string legacyUID = m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Text;

            List<DlgWiedervorlageCap.UID_ARO> sammeln = new List<DlgWiedervorlageCap.UID_ARO>();
            foreach (UltraGridRow row in m_PopupOwner.Selected.Rows)
            {
                // Skips rows without cells and rows whose band has no UID_THIS column. The ARO
                // column is read without such a check.
                if (row.Cells == null) continue;
                if (!row.Band.Columns.Exists("UID_THIS")) continue;
                string UID_THIS = row.Cells["UID_THIS"].Text;
                string UID_ARO = row.Cells["ARO"].Text;
                sammeln.Add(new DlgWiedervorlageCap.UID_ARO(UID_THIS, UID_ARO));
            }

            return sammeln;
        }

        /// <summary>
        /// Same as the Vorgang action, but the follow-up dialog opens with the Mail target.
        /// </summary>
        private void alsMailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count < 1)
                return;

            List<DlgWiedervorlageCap.UID_ARO> sammeln = SammelUidAros();

            var dlg = new global::UACommonDlg.DlgWiedervorlageCap(Context.UserContext, sammeln.ToArray(), DlgWiedervorlageCap.WVZIEL.Mail);
            dlg.ShowDialog();
        }

    }
}
