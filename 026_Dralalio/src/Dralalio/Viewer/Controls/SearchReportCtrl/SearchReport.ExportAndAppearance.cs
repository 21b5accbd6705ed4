/*
 * Handles the hit-list grid's context-menu actions and look: viewing the marked documents,
 * exporting rows to a spreadsheet file, mailing, running a follow-up search on a cell value, and
 * looking up a document's project. Both export menu handlers and ExportToXLS first check a rights
 * flag read from the BENUTZER row of the current user, using the shared field conn, before they
 * write anything. Right-click, hover and leave handlers keep the grid's row selection and active
 * cell in step with the popup menu, using the field rowIndex to carry the saved selection from
 * hover to leave. BuildApperance registers the named row appearances once per layout.
 */
using System;
using System.Linq;

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.Odbc;
using System.Runtime.CompilerServices;
using SearchReportCtrl.Properties;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using UAManagement.Archiv;
using System.IO;
using System.Diagnostics;
using Diagnostics = System.Diagnostics;
using UAManagement;
using common_cs;

namespace Dralalio.Viewer.Controls.SearchReportCtrl
{
    public partial class SearchReport : UVComponent
    {
        /// <summary>
        /// Raises DocSelected once per selected row of the popup's grid, passing that row's
        /// UID_THIS text and whether more than one row was selected, then clears the TrefferListe
        /// selection.
        /// </summary>
        private void markierteAnsehenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            if (m_PopupOwner.Selected.Rows.Count > 0)
            {
                // multiple is true only when two or more rows are selected, so a single marked row
                // gets false.
                bool multiple = false;
                if (m_PopupOwner.Selected.Rows.Count > 1)
                    multiple = true;

                // The row indices are copied before any event is raised, so the loop does not read
                // the live Selected collection while handlers run.
                int[] ids = new int[m_PopupOwner.Selected.Rows.Count];
                for (int t = 0; t < m_PopupOwner.Selected.Rows.Count; t++)
                {
                    ids[t] = m_PopupOwner.Selected.Rows[t].Index;
                }

                for (int i = 0; i < ids.Length; i++)
                {
                    if (DocSelected != null)
                    {
                        DocSelectedEventArgs ev = new DocSelectedEventArgs(m_PopupOwner.Rows[ids[i]].Cells["UID_THIS"].Text, multiple);
                        DocSelected(this, ev);
                    }
                }

                TrefferListe.Selected.Rows.Clear();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Writes the visible TrefferListe columns as tab-separated text to TrefferListe.xls in the
        /// user's DEF_TMP folder and opens that file through the shell; bOnlySelected limits the
        /// rows to the current selection.
        /// </summary>
        private void ExportToXLS(bool bOnlySelected)
        {
            // conn is a shared field: it is reused and reopened if it exists, or created from
            // ConnStrUD on first use, and it is closed again after the rights query.
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
            }
            else
            {

                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            bool bHasRight = false;

            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=?", conn);
            cmd.Parameters.AddWithValue("KUERZEL", Context.UserContext.Data.StrKuerzel ?? "");
            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                // The right is the character at index 5 of RECHTE, so "000001" grants it and
                // "000000" does not; RECHTE needs at least six characters or the indexer throws.
                // With no matching user row, bHasRight stays false.
                bHasRight = (reader["RECHTE"].ToString()[5] == '1');
            }
            reader.Close();
            conn.Close();

            if (bHasRight == false)
            {
                MessageBox.Show("Unzureichende Rechte!\n Bitte wenden Sie sich an Ihren Systemandministrator.", "Benutzerrechte");
                return;
            }

            string strFileName = String.Format("{0}\\TrefferListe.xls", Context.UserContext.Data.DEF_TMP);

            if (System.IO.File.Exists(strFileName))
                System.IO.File.Delete(strFileName);

            System.IO.StreamWriter exStream = new System.IO.StreamWriter(strFileName);
            int iColCnt = TrefferListe.DisplayLayout.Bands[0].Columns.Count;
            int iRowCnt = TrefferListe.DisplayLayout.Rows.Count;

            // colidx maps a visible position to a column index. Example: columns 0, 1 and 2 with
            // VisiblePosition 2, 0 and 1 give colidx = [1, 2, 0], so the file follows the order
            // the user sees on screen.
            int[] colidx = new int[iColCnt];
            int i;
            for (i = 0; i < iColCnt; i++)
            {
                colidx[TrefferListe.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition] = i;
            }

            string zeile = "";
            // The header line holds the caption of each non-hidden column, each followed by a tab,
            // including the last.
            for (i = 0; i < iColCnt; i++)
            {
                int curidx = colidx[i];
                if (TrefferListe.DisplayLayout.Bands[0].Columns[curidx].Hidden) continue;
                zeile += TrefferListe.DisplayLayout.Bands[0].Columns[curidx].Header.Caption;
                zeile += '\t';
            }
            zeile += '\n';
            exStream.Write(zeile);
            int[] selRowsIndex;

            // Selected rows are exported in the order of the Selected collection; otherwise every
            // row index from 0 to Rows.Count - 1 is used.
            if (bOnlySelected == true)
            {
                selRowsIndex = new int[TrefferListe.Selected.Rows.Count];
                for (int r = 0; r < TrefferListe.Selected.Rows.Count; r++)
                {
                    selRowsIndex[r] = TrefferListe.Selected.Rows[r].Index;
                }
            }
            else
            {
                selRowsIndex = new int[TrefferListe.DisplayLayout.Rows.Count];
                for (int r = 0; r < TrefferListe.DisplayLayout.Rows.Count; r++)
                {
                    selRowsIndex[r] = r;
                }
            }

            for (int j = 0; j < selRowsIndex.Length; j++)
            {
                zeile = "";
                for (i = 0; i < iColCnt; i++)
                {
                    int curidx = colidx[i];
                    if (TrefferListe.DisplayLayout.Bands[0].Columns[curidx].Hidden) continue;
                    zeile += TrefferListe.DisplayLayout.Rows[selRowsIndex[j]].Cells[curidx].Value.ToString();
                    // Line breaks inside cell values become spaces, so each grid row stays one
                    // line of the file. The replace runs over the whole line built so far, which
                    // only matters for characters already cleaned.
                    zeile = zeile.Replace('\n', ' ');
                    zeile = zeile.Replace('\r', ' ');
                    zeile += '\t';
                }
                zeile += '\n';
                exStream.Write(zeile);
            }

            exStream.Close();

            // UseShellExecute lets Windows open the file with the program associated with .xls.
            Process po = new Process();
            po.StartInfo.FileName = strFileName;
            po.StartInfo.UseShellExecute = true;
            po.Start();
        }


        /// <summary>
        /// Exports every row of the popup's grid to a file chosen in a save dialog, after the same
        /// rights check, then tries to open the exported file.
        /// </summary>
        private void excelAlleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
            }
            else
            {

                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            bool bHasRight = false;

            // This is the same rights check as in ExportToXLS and the export-selected path below.
            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=?", conn);
            cmd.Parameters.AddWithValue("KUERZEL", Context.UserContext.Data.StrKuerzel ?? "");
            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                bHasRight = (reader["RECHTE"].ToString()[5] == '1');
            }
            reader.Close();
            conn.Close();

            if (bHasRight == false)
            {
                MessageBox.Show("Unzureichende Rechte!\n Bitte wenden Sie sich an Ihren Systemandministrator.", "Benutzerrechte");
                return;
            }

            // The dialog starts in the user's Personal folder with an .xls filter.
            saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFileDialog1.Title = "Excel-Export";
            saveFileDialog1.Filter = "Excel (*.xls)|*.xls";
            // RestoreDirectory makes the dialog put the process's current directory back after it
            // closes; it is switched on for every OEM except PROZESSORDNER and is never switched
            // off again here.
            if (Context.SystemContext.Data.OEM != OEM_TYPE.PROZESSORDNER)
            {
                saveFileDialog1.RestoreDirectory = true;
            }

            DialogResult dresult = saveFileDialog1.ShowDialog();

            // bOnlySel is set to false after the dialog returns, whether the user confirmed or
            // cancelled.
            bOnlySel = false;
            if (dresult == DialogResult.OK)
            {
                // The export and the opening of the file run only when the dialog returns OK; a
                // failure while opening the file is shown in a message box with the full exception
                // text.
                ultraGridExcelExporter1.Export(m_PopupOwner, saveFileDialog1.FileName);
                try
                {
                    Process po = new Process();
                    po.StartInfo.FileName = saveFileDialog1.FileName;
                    po.StartInfo.CreateNoWindow = true;
                    if (po.StartInfo.Arguments != null)
                    {

                        po.Start();
                    }

                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                }
            }
        }

        /// <summary>
        /// Same flow as excelAlleToolStripMenuItem_Click, but it sets bOnlySel to true; both hand
        /// the whole popup grid to the exporter, and bOnlySel is the only value that differs
        /// between them.
        /// </summary>
        private void excelMarkierteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (conn != null)
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
            }
            else
            {

                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                conn.Open();
            }

            bool bHasRight = false;

            OdbcCommand cmd = new OdbcCommand("SELECT * FROM BENUTZER WHERE KUERZEL=?", conn);
            cmd.Parameters.AddWithValue("KUERZEL", Context.UserContext.Data.StrKuerzel ?? "");
            OdbcDataReader reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                bHasRight = (reader["RECHTE"].ToString()[5] == '1');
            }
            reader.Close();
            conn.Close();

            // Without the right the handler stops here, before any dialog is shown.
            if (bHasRight == false)
            {
                MessageBox.Show("Unzureichende Rechte!\n Bitte wenden Sie sich an Ihren Systemandministrator.", "Benutzerrechte");
                return;
            }

            saveFileDialog1.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            saveFileDialog1.Title = "Excel-Export";
            saveFileDialog1.Filter = "Excel (*.xls)|*.xls";
            if (Context.SystemContext.Data.OEM != OEM_TYPE.PROZESSORDNER)
            {
                saveFileDialog1.RestoreDirectory = true;
            }

            DialogResult dresult = saveFileDialog1.ShowDialog();
            // bOnlySel is set only after the dialog closes, whether or not OK was chosen.
            bOnlySel = true;
            if (dresult == DialogResult.OK)
            {
                ultraGridExcelExporter1.Export(m_PopupOwner, saveFileDialog1.FileName);
                try
                {
                    Process po = new Process();
                    po.StartInfo.FileName = saveFileDialog1.FileName;
                    po.StartInfo.CreateNoWindow = true;
                    if (po.StartInfo.Arguments != null)
                    {
                        po.Start();
                    }

                }
                catch (Exception exc)
                {
                    MessageBox.Show(exc.ToString());
                }
            }
        }

        /// <summary>
        /// Sends the selected documents through Email: it logs in with this control's window
        /// handle, collects the UID_HEFT text of each selected row, sends the list with the user
        /// context and logs out. The calls must stay in this order.
        /// </summary>
        private void nachrichtSendenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Email mail = new Email();

            mail.Login(this.Handle);
            // An empty selection gives an empty doclist, which is still passed to SendStapling.
            string[] doclist = new string[m_PopupOwner.Selected.Rows.Count];
            for (int t=0;t<m_PopupOwner.Selected.Rows.Count;t++)
            {
                doclist[t] = m_PopupOwner.Selected.Rows[t].Cells["UID_HEFT"].Text ;
            }
            mail.SendStapling(doclist, Context.UserContext );
            mail.Logout();
        }
        
        private void unicaptureToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts a follow-up search for the active cell's value in that cell's field. It needs an
        /// active cell and a non-empty FelderBeschr, and it stops when FBFind does not find the
        /// column key.
        /// </summary>
        private void verfolgenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((m_PopupOwner.ActiveCell != null) && (FelderBeschr.Count != 0))
            {
                // Clearing rowIndex means the MouseLeave handler that follows will not put back
                // the row selection saved on hover.
                rowIndex = null;
                int findIndex = FBFind(FelderBeschr, m_PopupOwner.ActiveCell.Column.Key);
                if (findIndex < 0)
                {
                    return;
                }
                FelderbeschrBase fbBase = FelderBeschr[findIndex];
                string strText;
                // For _art 1 or 14 the value is doubled around a pipe, so a cell text "ABC"
                // becomes "ABC|ABC"; other kinds are passed as they are.
                if (fbBase._art == 1 || fbBase._art == 14)
                {
                    strText = string.Format("{0}|{0}", m_PopupOwner.ActiveCell.Text);
                }
                else
                {
                    strText = m_PopupOwner.ActiveCell.Text;
                }

                // Only one folder list is cleared: the external one if it exists, otherwise the
                // internal one.
                if (SelectedFolderNamesExtern != null)
                {
                    SelectedFolderNamesExtern.Clear();
                }
                else
                {
                    if (SelectedFolderNamesIntern != null)
                    {
                        SelectedFolderNamesIntern.Clear();
                    }
                }

                // The custom mask is reset and the field criteria replaced by the single field
                // name and value, so UpdateSearchReport runs with just this one criterion.
                ResetCustomMask();

                SelectedFieldNames.Clear();
                SelectedFieldValues.Clear();

                SelectedFieldNames.Add(fbBase._externName);
                SelectedFieldValues.Add(strText);
                UpdateSearchReport();
            }
        }

        /// <summary>
        /// Sets the custom mask name and owner to empty strings; the follow-up search calls it
        /// before it rebuilds its criteria.
        /// </summary>
        public void ResetCustomMask()
        {
            _CustomMaskName = "";
            _CustomMaskOwner = "";
        }

        /// <summary>
        /// Looks up PROJ_BEZ for the first selected row's UID_THIS in SYS_DMS_PRUEF, shows it, and
        /// on Yes searches the project's documents. At least one row must be selected, because
        /// Selected.Rows[0] is read.
        /// </summary>
        private void projektzugehörigkeitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string docID = m_PopupOwner.Selected.Rows[0].Cells["UID_THIS"].Text;

            string projectName = "";
            // This local conn is separate from the shared field conn and is always closed and
            // disposed in the finally block.
            OdbcConnection conn = null;
            OdbcCommand cmd = null;

            try
            {
                conn = new OdbcConnection(Context.SystemContext.Data.DBContext.ConnStrUD);
                cmd = new OdbcCommand("select PROJ_BEZ from SYS_DMS_PRUEF where U_ID = ?", conn);
                cmd.Parameters.AddWithValue("U_ID", docID ?? "");

                conn.Open();
                // A null scalar (no row) leaves projectName empty, which leads to the "not
                // assigned" message below.
                if (cmd.ExecuteScalar() != null)
                    projectName = cmd.ExecuteScalar().ToString();
            }
            catch (Exception)
            {
                MessageBox.Show("Projektzugehörigkeit konnte nicht ermittelt werden", Application.ProductName);
                return;
            }
            finally
            {
                if (cmd != null)
                {
                    cmd.Cancel();
                    cmd.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }

            if (string.IsNullOrEmpty(projectName))
            {
                MessageBox.Show("Dieses Dokument ist keinem Projekt zugeordnet.", "Projektzuordnung", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                return;
            }

            DialogResult dr = MessageBox.Show(
                string.Format("Dieses Dokument wurde folgendem Projekt zugeordnet:\n\n{0}\n\n", projectName) +
                "Sollen alle Dokumente angezeigt werden?",
                "Projektzuordnung",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (dr == DialogResult.Yes)
            {
                // PROJ_BEZ must look like "[42] - Alpha": this yields projectNumber 42 and
                // searchProjectName "Alpha". A value that does not match the pattern leads to no
                // search, even after Yes.
                System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(
                    @"\[(?<ProjectNumber>\d+)\] - (?<ProjectName>.+)");

                if (re.IsMatch(projectName))
                {
                    System.Text.RegularExpressions.Match m = re.Match(projectName);
                    int projectNumber = Convert.ToInt32(m.Groups["ProjectNumber"].Value);
                    string searchProjectName = m.Groups["ProjectName"].Value;

                    searchProjektDocuments(projectNumber, searchProjectName);
                }
            }
        }

        private void OnUpdate()
        {

        }

        private void OnActivateView(bool activate)
        {
           
        }

        /// <summary>
        /// After a column is moved, the grid's column layout is saved and the first selected
        /// document version is shown again; the row-layout resize handler below does the same.
        /// </summary>
        private void ultraGrid1_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            SaveColumnProfile((UltraGrid)sender);
            ShowFirstSelectedDocVersion();

        }

        private void ultraGrid1_AfterRowLayoutItemResized(object sender, AfterRowLayoutItemResizedEventArgs a)
        {
            SaveColumnProfile((UltraGrid)sender);
            ShowFirstSelectedDocVersion();
        }

       
        /// <summary>
        /// On a right-click with the context menu enabled, the cell under the pointer becomes the
        /// active cell. If its row is not selected yet, the selection is replaced by that row
        /// alone, so right-clicking inside a multi-row selection keeps it.
        /// </summary>
        private void ultraGrid_MouseDown(object sender, MouseEventArgs e)
        {
            var grid = (UltraGrid)sender;

            if (e.Button == MouseButtons.Right && EnableContextMenu)
            {
                // GetContext returns null when the click is not on a cell, for example on a header
                // or empty space, and then nothing changes.
                var cell = (UltraGridCell)grid.DisplayLayout.UIElement.ElementFromPoint(e.Location).GetContext(typeof(UltraGridCell));
                if (cell != null)
                {
                    grid.ActiveCell = cell;
                    if (!grid.Selected.Rows.Contains(grid.ActiveCell.Row))
                    {
                        grid.Selected.Rows.Clear();
                        grid.ActiveCell.Row.Selected = true;
                    }

                    // The follow-up search item's tooltip shows the text it would search for.
                    verfolgenToolStripMenuItem.ToolTipText = "Suchen nach \"" + grid.ActiveCell.Text + "\"";
                }
            }
        }

        /// <summary>
        /// While the pointer is over the follow-up search item, the selected row indices are saved
        /// in rowIndex and the row selection is cleared, so only the active cell, shown selected
        /// and in red, marks the value that would be searched.
        /// </summary>
        private void verfolgenToolStripMenuItem_MouseHover(object sender, EventArgs e)
        {
            if (m_PopupOwner.Selected.Rows.Count > 0)
            {
                rowIndex = new int[m_PopupOwner.Selected.Rows.Count];
                for (int i = 0; i < m_PopupOwner.Selected.Rows.Count; i++)
                {
                    rowIndex[i] = m_PopupOwner.Selected.Rows[i].Index;
                }

                m_PopupOwner.Selected.Rows.Clear();
            }
            if (m_PopupOwner.ActiveCell != null)
            {
                m_PopupOwner.ActiveCell.Selected = true;
                m_PopupOwner.ActiveCell.SelectedAppearance.ForeColor = Color.Red;
                m_PopupOwner.ActiveCell.Appearance.ForeColor = Color.Red;
            }
        }


        /// <summary>
        /// Undoes the hover: it re-adds the saved rows by index, clears rowIndex, and deselects the
        /// active cell and resets its appearances. If the click handler has already set rowIndex to
        /// null, no rows are restored.
        /// </summary>
        private void verfolgenToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            if (rowIndex != null)
                for (int i = 0; i < rowIndex.Length; i++)
                {
                    m_PopupOwner.Selected.Rows.Add(m_PopupOwner.Rows[rowIndex[i]]);
                }
            rowIndex = null;

            if (m_PopupOwner.ActiveCell != null)
            {
                m_PopupOwner.ActiveCell.Selected = false;
                m_PopupOwner.ActiveCell.Appearance.Reset();
                m_PopupOwner.ActiveCell.SelectedAppearance.Reset();
            }
        }

        private void Trefferliste_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {

        }

        /// <summary>
        /// Adds the named appearances to the TrefferListe layout, each cloned from the layout's
        /// base appearance with a transparent fore color. Each state comes as a NO_REVISION and a
        /// REVISION key; the REVISION one also gets a silver back colour.
        /// </summary>
        private void BuildApperance()
        {

            // The whole block is guarded by one key, WF_RUNNING_REVISION, so repeated calls add
            // nothing once it exists; a layout that has only some of the keys would be skipped as
            // well.
            if (!TrefferListe.DisplayLayout.Appearances.Exists("WF_RUNNING_REVISION"))
            {
                Infragistics.Win.Appearance app1 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();

                // The two WF_STATUS_0 entries carry no image, so they differ only in the silver
                // back colour of the REVISION variant.
                app1.Key = "WF_STATUS_0_NO_REVISION";
                app1.ForeColor = Color.Transparent;

                TrefferListe.DisplayLayout.Appearances.Add(app1);

                Infragistics.Win.Appearance app2 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app2.Key = "WF_STATUS_0_REVISION";
                app2.ForeColor = Color.Transparent;
                app2.BackColor = Color.Silver;
                TrefferListe.DisplayLayout.Appearances.Add(app2);

                Infragistics.Win.Appearance app3 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app3.Key = "WF_RUNNING_NO_REVISION";
                app3.ForeColor = Color.Transparent;
                app3.Image = Resources.Run;
                TrefferListe.DisplayLayout.Appearances.Add(app3);

                Infragistics.Win.Appearance app4 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app4.Key = "WF_RUNNING_REVISION";
                app4.ForeColor = Color.Transparent;
                app4.BackColor = Color.Silver;
                app4.Image = Resources.Run;
                TrefferListe.DisplayLayout.Appearances.Add(app4);

                Infragistics.Win.Appearance app5 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app5.Key = "WF_IN_ERFASSUNG_NO_REVISION";
                app5.ForeColor = Color.Transparent;
                app5.Image = Resources.Erfassung;
                TrefferListe.DisplayLayout.Appearances.Add(app5);

                Infragistics.Win.Appearance app6 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app6.Key = "WF_IN_ERFASSUNG_REVISION";
                app6.ForeColor = Color.Transparent;
                app6.BackColor = Color.Silver;
                app6.Image = Resources.Erfassung;
                TrefferListe.DisplayLayout.Appearances.Add(app6);

                Infragistics.Win.Appearance app7 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app7.Key = "WF_HISTORIE_NO_REVISION";
                app7.ForeColor = Color.Transparent;
                app7.Image = Resources.Historie;
                TrefferListe.DisplayLayout.Appearances.Add(app7);

                Infragistics.Win.Appearance app8 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app8.Key = "WF_HISTORIE_REVISION";
                app8.ForeColor = Color.Transparent;
                app8.BackColor = Color.Silver;
                app8.Image = Resources.Historie;
                TrefferListe.DisplayLayout.Appearances.Add(app8);

                Infragistics.Win.Appearance app9 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app9.Key = "WF_ERFASSUNG_HISTORIE_NO_REVISION";
                app9.ForeColor = Color.Transparent;
                app9.Image = Resources.ErfassungHistory;
                TrefferListe.DisplayLayout.Appearances.Add(app9);

                Infragistics.Win.Appearance app10 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                app10.Key = "WF_ERFASSUNG_HISTORIE_REVISION";
                app10.ForeColor = Color.Transparent;
                app10.BackColor = Color.Silver;
                app10.Image = Resources.ErfassungHistory;
                TrefferListe.DisplayLayout.Appearances.Add(app10);


                // The lock-mode entries use Security13 for the MULTI variants and SecurityRO13 for
                // the EXCLUSIVE variants.
                Infragistics.Win.Appearance lockModeAppearance1 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                lockModeAppearance1.Key = "MULTI_ALL_VERSIONS_LOCK_MODE_NO_REVISION";
                lockModeAppearance1.ForeColor = Color.Transparent;
                lockModeAppearance1.Image = Resources.Security13;
                TrefferListe.DisplayLayout.Appearances.Add(lockModeAppearance1);

                Infragistics.Win.Appearance lockModeAppearance2 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                lockModeAppearance2.Key = "MULTI_ALL_VERSIONS_LOCK_MODE_REVISION";
                lockModeAppearance2.ForeColor = Color.Transparent;
                lockModeAppearance2.BackColor = Color.Silver;
                lockModeAppearance2.Image = Resources.Security13;
                TrefferListe.DisplayLayout.Appearances.Add(lockModeAppearance2);

                Infragistics.Win.Appearance lockModeAppearance3 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                lockModeAppearance3.Key = "EXCLUSIVE_ALL_VERSIONS_LOCK_MODE_NO_REVISION";
                lockModeAppearance3.ForeColor = Color.Transparent;
                lockModeAppearance3.Image = Resources.SecurityRO13;
                TrefferListe.DisplayLayout.Appearances.Add(lockModeAppearance3);

                Infragistics.Win.Appearance lockModeAppearance4 =
                    (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                lockModeAppearance4.Key = "EXCLUSIVE_ALL_VERSIONS_LOCK_MODE_REVISION";
                lockModeAppearance4.ForeColor = Color.Transparent;
                lockModeAppearance4.BackColor = Color.Silver;
                lockModeAppearance4.Image = Resources.SecurityRO13;
                TrefferListe.DisplayLayout.Appearances.Add(lockModeAppearance4);

                // The origin entries use origin13, and the DOC_LINK entries that follow use the
                // chain-link image.
                Infragistics.Win.Appearance appOrigin1 =
                (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                appOrigin1.Key = "HAS_ORIGIN_NO_REVISION";
                appOrigin1.ForeColor = Color.Transparent;
                appOrigin1.Image = Resources.origin13;
                TrefferListe.DisplayLayout.Appearances.Add(appOrigin1);

                Infragistics.Win.Appearance appOrigin2 =
                (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                appOrigin2.Key = "HAS_ORIGIN_REVISION";
                appOrigin2.ForeColor = Color.Transparent;
                appOrigin2.BackColor = Color.Silver;
                appOrigin2.Image = Resources.origin13;
                TrefferListe.DisplayLayout.Appearances.Add(appOrigin2);

                Infragistics.Win.Appearance appOrigin3 =
                (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                appOrigin3.Key = "DOC_LINK_NO_REVISION";
                appOrigin3.ForeColor = Color.Transparent;
                appOrigin3.Image = Resources.chainlink_13xLG_blau;
                TrefferListe.DisplayLayout.Appearances.Add(appOrigin3);


                Infragistics.Win.Appearance appOrigin4 =
                (Infragistics.Win.Appearance)TrefferListe.DisplayLayout.Appearance.Clone();
                appOrigin4.Key = "DOC_LINK_REVISION";
                appOrigin4.ForeColor = Color.Transparent;
                appOrigin4.BackColor = Color.Silver;
                appOrigin4.Image = Resources.chainlink_13xLG_blau;
                TrefferListe.DisplayLayout.Appearances.Add(appOrigin4);

            }
        }

        /// <summary>
        /// Returns early when the cell text is "1.1.1000"; no other path in this handler does
        /// anything either, and it never cancels the update.
        /// </summary>
        private void TrefferListe_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Text == "1.1.1000")
                return;

        }


    }


}
