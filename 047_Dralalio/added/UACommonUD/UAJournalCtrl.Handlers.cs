// Written for the build: the grid, toolbar and menu handlers that UAJournalCtrl's designer part
// wires, and LoadColumnProfile/BuildApperance, were missing from the source. They work on what the
// control has: the booking list (_Juornal), the archive (marking as deleted, fetching pages), the
// archived splits and goods receipts, and the user's settings for the column layout.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using common_cs;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using UAManagement;
using UAManagement.Fibu;
using UAManagement.Wawi;

namespace Dralalio.UACommonUD
{
    public partial class UAJournalCtrl
    {
        private const string APP_DELETED = "JOURNAL_DELETED";

        #region Toolbar

        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Refresh":
                    UpdateData();
                    break;
                case "ExcelExport":
                    ExportJournal();
                    break;
                case "Bericht":
                    PrintJournal();
                    break;
            }
        }

        private void ExportJournal()
        {
            if (_nMandNr == -1)
            {
                MessageBox.Show("Bitte erst einen Mandanten auswählen!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!_Context.UserContext.Data.CanExport)
            {
                MessageBox.Show("Der aktuelle Benutzer besitzt keine Berechtigungen zum Exportieren!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            StringResult res = new CExportUltraGridCSV().ExportUltraGrid(_ugMain, _nMandNr, _Context.UserContext.Data.LastJournalExportPath);
            if (!string.IsNullOrEmpty(res.Result))
            {
                _Context.UserContext.Data.LastJournalExportPath = res.Result;
                MessageBox.Show("Das Journal wurde erfolgreich exportiert!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (res.Error != null && res.Error.ErrorMsg != "NO_PATH")
            {
                MessageBox.Show("Fehler beim Export des Journals:\n\n" + res.Error.ErrorMsg, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prints the visible columns of the booking list as a plain table, with a print preview.
        /// </summary>
        private void PrintJournal()
        {
            if (_nMandNr == -1 || _Juornal == null || _Juornal.Mains.Count == 0)
                return;

            List<UltraGridColumn> cols = _ugMain.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .Where(c => !c.Hidden).OrderBy(c => c.Header.VisiblePosition).ToList();
            List<UltraGridRow> rows = _ugMain.Rows.GetAllNonGroupByRows().Where(r => !r.Hidden).ToList();
            string title = string.Format("Buchungsübersicht für Mandant {0} ({1})", _sMandName, _nMandNr);
            int nextRow = 0;

            using (PrintDocument doc = new PrintDocument())
            using (Font font = new Font("Arial", 7f))
            using (Font fontBold = new Font("Arial", 7f, FontStyle.Bold))
            using (Font fontTitle = new Font("Arial", 11f, FontStyle.Bold))
            {
                doc.DocumentName = title;
                doc.DefaultPageSettings.Landscape = true;
                doc.BeginPrint += (s, a) => nextRow = 0;
                doc.PrintPage += (s, a) =>
                {
                    Rectangle m = a.MarginBounds;
                    float y = m.Top;
                    a.Graphics.DrawString(title, fontTitle, Brushes.Black, m.Left, y);
                    y += fontTitle.GetHeight(a.Graphics) * 1.5f;

                    // Column widths follow the grid's widths, scaled to the page width.
                    float total = Math.Max(1, cols.Sum(c => c.Width));
                    float[] w = cols.Select(c => c.Width * m.Width / total).ToArray();
                    float lineH = font.GetHeight(a.Graphics) + 2;

                    float x = m.Left;
                    for (int i = 0; i < cols.Count; i++)
                    {
                        a.Graphics.DrawString(cols[i].Header.Caption, fontBold, Brushes.Black, new RectangleF(x, y, w[i], lineH));
                        x += w[i];
                    }
                    y += lineH;
                    a.Graphics.DrawLine(Pens.Black, m.Left, y, m.Right, y);

                    while (nextRow < rows.Count && y + lineH <= m.Bottom)
                    {
                        x = m.Left;
                        for (int i = 0; i < cols.Count; i++)
                        {
                            a.Graphics.DrawString(rows[nextRow].Cells[cols[i].Key].Text, font, Brushes.Black, new RectangleF(x, y, w[i], lineH));
                            x += w[i];
                        }
                        y += lineH;
                        nextRow++;
                    }
                    a.HasMorePages = nextRow < rows.Count;
                };

                using (PrintPreviewDialog dlg = new PrintPreviewDialog { Document = doc, Width = 1000, Height = 700 })
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        #endregion

        #region Main grid

        private void _ugMain_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Archive fields (archived by, date, time, folder) show only with the user setting.
            foreach (string key in new[] { "A_NAME", "A_DATUM", "A_ZEIT", "AROEXT" })
            {
                if (e.Layout.Bands[0].Columns.Exists(key))
                    e.Layout.Bands[0].Columns[key].Hidden = !_bShowSystemFields;
            }
        }

        private void _ugMain_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            UAJournalMainAddInfo info = e.Row.ListObject as UAJournalMainAddInfo;
            if (info == null)
                return;
            // Bookings marked as deleted are struck out.
            if (info.G == "1" && _ugMain.DisplayLayout.Appearances.Exists(APP_DELETED))
                e.Row.Appearance = _ugMain.DisplayLayout.Appearances[APP_DELETED];
            else
                e.Row.Appearance = null;
        }

        /// <summary>
        /// Shows the archived splits of the booking in the lower grid.
        /// </summary>
        private void _ugMain_AfterRowActivate(object sender, EventArgs e)
        {
            _Juornal.Splits.Clear();
            UAJournalMainAddInfo info = _ugMain.ActiveRow?.ListObject as UAJournalMainAddInfo;
            if (info != null && info.HAS_SPLIT == 1)
            {
                using (OdbcConnection con = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
                {
                    con.Open();
                    foreach (SysBuSplitInfo s in SysBuSplit.GetFromArc(info.HEFT_ID, con))
                    {
                        _Juornal.Splits.Add(new UAJournalSplitAddInfo
                        {
                            ID = s.BU_SPLIT_ID,
                            HEFT_ID = s.HEFT_ID,
                            GKonto = s.GKONTO,
                            GKONTO_BEZ_ = s.GKONTO_BEZ_,
                            UKNR = s.UKNR,
                            SL = s.SL_BU,
                            Brutto = s.BRUTTO,
                            Netto = s.NETTO,
                            MWSt = s.MWST,
                            Text = s.BUTEXT,
                            Kost1 = s.KOST1,
                            KOST_1_BEZ_ = s.KOST_1_BEZ_,
                            Kost2 = s.KOST2,
                            KOST_2_BEZ_ = s.KOST_2_BEZ_,
                            Kostmenge = s.KOSTMENGE,
                            Belegfeld2 = s.BELEGFELD2,
                            KST = s.KST,
                            KTR = s.KTR,
                            SYS_STRING_01 = s.SYS_STRING_01,
                            SYS_STRING_02 = s.SYS_STRING_02,
                            SYS_STRING_03 = s.SYS_STRING_03,
                            SYS_STRING_04 = s.SYS_STRING_04,
                            SYS_STRING_05 = s.SYS_STRING_05,
                            SYS_STRING_06 = s.SYS_STRING_06,
                            SYS_STRING_07 = s.SYS_STRING_07,
                            SYS_STRING_08 = s.SYS_STRING_08,
                            SYS_STRING_09 = s.SYS_STRING_09,
                            SYS_STRING_10 = s.SYS_STRING_10,
                            SYS_DATUM_01 = s.SYS_DATUM_01?.ToString(),
                            SYS_DATUM_02 = s.SYS_DATUM_02?.ToString(),
                            SYS_DATUM_03 = s.SYS_DATUM_03?.ToString(),
                            SYS_DATUM_04 = s.SYS_DATUM_04?.ToString(),
                            SYS_DATUM_05 = s.SYS_DATUM_05?.ToString()
                        });
                    }
                }
            }
            _ugSplit.DataSource = _Juornal.Splits;
            _ugSplit.DataBind();
        }

        private void _ugMain_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            RaiseDocSelected(e.Row);
        }

        private void _ugMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return && _ugMain.Selected.Rows.Count == 1)
                RaiseDocSelected(_ugMain.Selected.Rows[0]);
            else if (e.KeyData == Keys.F5)
                UpdateData();
        }

        private void _ugMain_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Return opens the document (KeyDown); it must not also go to the grid.
            if (e.KeyChar == (char)Keys.Return)
                e.Handled = true;
        }

        private void RaiseDocSelected(UltraGridRow row)
        {
            UAJournalMainAddInfo info = row?.ListObject as UAJournalMainAddInfo;
            if (info != null && !string.IsNullOrEmpty(info.HEFT_ID))
                DocSelected?.Invoke(this, new JournalDocSelectedEventArgs(info.HEFT_ID, false));
        }

        private void _ugMain_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            SaveColumnProfile(_ugMain);
        }

        private void _ugMain_AfterRowLayoutItemResized(object sender, AfterRowLayoutItemResizedEventArgs e)
        {
            SaveColumnProfile(_ugMain);
        }

        #endregion

        #region Split grid

        private void _ugSplit_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (string key in new[] { "ID", "HEFT_ID" })
            {
                if (e.Layout.Bands[0].Columns.Exists(key))
                    e.Layout.Bands[0].Columns[key].Hidden = true;
            }
        }

        private void _ugSplit_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            SaveColumnProfile(_ugSplit);
        }

        private void _ugSplit_AfterRowLayoutItemResized(object sender, AfterRowLayoutItemResizedEventArgs e)
        {
            SaveColumnProfile(_ugSplit);
        }

        #endregion

        #region Context menu

        private List<UAJournalMainAddInfo> SelectedBookings()
        {
            List<UAJournalMainAddInfo> list = _ugMain.Selected.Rows.Cast<UltraGridRow>()
                .Select(r => r.ListObject as UAJournalMainAddInfo).Where(i => i != null).ToList();
            if (list.Count == 0 && _ugMain.ActiveRow?.ListObject is UAJournalMainAddInfo active)
                list.Add(active);
            return list;
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            List<UAJournalMainAddInfo> sel = SelectedBookings();
            if (sel.Count == 0)
            {
                e.Cancel = true;
                return;
            }
            // Checked when all selected bookings are marked, indeterminate for a mixed selection.
            int nDeleted = sel.Count(i => i.G == "1");
            alsGelöschtMarkiertToolStripMenuItem.CheckState = nDeleted == 0 ? CheckState.Unchecked
                : nDeleted == sel.Count ? CheckState.Checked : CheckState.Indeterminate;
            tsmiShowWE.Enabled = sel.Count == 1 && sel[0].HAS_WE == 1;
        }

        /// <summary>
        /// Marks the selected bookings as deleted, or removes the mark when the item was checked
        /// (CheckOnClick has already toggled it).
        /// </summary>
        private void alsGelöschtMarkiertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<UAJournalMainAddInfo> sel = SelectedBookings();
            if (sel.Count == 0)
                return;
            bool bMark = alsGelöschtMarkiertToolStripMenuItem.Checked;
            string[] uids = sel.Select(i => i.HEFT_ID).ToArray();
            Dralalio.Common.Archive arc = new Dralalio.Common.Archive(_Context.SystemContext, _Context.UserContext);
            CManageError err;
            bool ok = bMark ? arc.MarkDocumentAsDeleted(uids, out err) : arc.UnMarkDocumentAsDeleted(uids, out err);
            if (!ok)
            {
                MessageBox.Show(err != null ? err.ErrorMsg : "Unbekannter Fehler", "Als gelöscht markieren", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (UAJournalMainAddInfo i in sel)
                i.G = bMark ? "1" : null;
            _ugMain.Rows.Refresh(RefreshRow.FireInitializeRow);
        }

        /// <summary>
        /// Lists the archived goods receipts linked to the booking.
        /// </summary>
        private void tsmiShowWE_Click(object sender, EventArgs e)
        {
            List<UAJournalMainAddInfo> sel = SelectedBookings();
            if (sel.Count != 1)
                return;
            BuWkInfoBase[] data;
            bool bOk = false;
            using (OdbcConnection con = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                data = BuWk.LoadFromArc(sel[0].HEFT_ID, con, ref bOk);
            }
            if (!bOk || data == null || data.Length == 0)
            {
                MessageBox.Show("Zu dieser Buchung ist kein Wareneingang archiviert.", "Wareneingang", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (Form dlg = new Form { Text = "Wareneingang - Beleg " + sel[0].Belegfeld_1, Size = new Size(900, 400), StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false })
            {
                DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, DataSource = data };
                dlg.Controls.Add(dgv);
                dlg.ShowDialog(this);
            }
        }

        // The designer wires this to the parent item "Exportieren als ...": a click there opens the
        // submenu with the PDF and Multi-TIFF items, which do the export.
        private void alsPdfSpeichernToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void tsiExportAsPDF_Click(object sender, EventArgs e)
        {
            ExportSelectedDocuments(false);
        }

        private void tsiExportAsMultiTiff_Click(object sender, EventArgs e)
        {
            ExportSelectedDocuments(true);
        }

        /// <summary>
        /// Fetches the pages of each selected document from the archive and writes one container
        /// file per document: TIFF pages become one PDF or one multi-page TIFF; a document without
        /// TIFF pages is written as its original files.
        /// </summary>
        private void ExportSelectedDocuments(bool bMultiTiff)
        {
            List<UAJournalMainAddInfo> sel = SelectedBookings();
            if (sel.Count == 0)
                return;
            if (!_Context.UserContext.Data.CanExport)
            {
                MessageBox.Show("Der aktuelle Benutzer besitzt keine Berechtigungen zum Exportieren!", "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string sTarget;
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                if (fbd.ShowDialog(this) != DialogResult.OK)
                    return;
                sTarget = fbd.SelectedPath;
            }

            Dralalio.Common.Archive arc = new Dralalio.Common.Archive(_Context.SystemContext, _Context.UserContext);
            List<string> errors = new List<string>();
            int nDone = 0;
            Cursor = Cursors.WaitCursor;
            try
            {
                foreach (UAJournalMainAddInfo info in sel)
                {
                    string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    string[] dirs = new[] { "P", "V", "T", "A", "I" }.Select(d => Path.Combine(tmp, d)).ToArray();
                    foreach (string d in dirs)
                        Directory.CreateDirectory(d);
                    try
                    {
                        Dralalio.Common.UADocument doc;
                        ResultAt<Dralalio.Common.ARC_ACCESS_STATE> res = arc.GetDocument(info.HEFT_ID, dirs[0], dirs[1], dirs[2], dirs[3], dirs[4], out doc);
                        if (res.Result != Dralalio.Common.ARC_ACCESS_STATE.OK)
                        {
                            errors.Add(info.Belegfeld_1 + ": " + (res.Error != null ? res.Error.ErrorMsg : res.Result.ToString()));
                            continue;
                        }
                        string[] pages = Directory.GetFiles(dirs[0]);
                        string[] tifs = pages.Where(p => p.EndsWith(".tif", StringComparison.OrdinalIgnoreCase) || p.EndsWith(".tiff", StringComparison.OrdinalIgnoreCase))
                            .OrderBy(p => p, StringComparer.OrdinalIgnoreCase).ToArray();
                        if (tifs.Length == 0)
                        {
                            foreach (string p in pages)
                                File.Copy(p, Path.Combine(sTarget, info.HEFT_ID + "_" + Path.GetFileName(p)), true);
                        }
                        else if (bMultiTiff)
                        {
                            WriteMultiTiff(tifs, Path.Combine(sTarget, info.HEFT_ID + ".tif"));
                        }
                        else
                        {
                            BoolResult br = arc.CreatePDF(tifs, Path.Combine(sTarget, info.HEFT_ID + ".pdf"));
                            if (!br.ToBool())
                            {
                                errors.Add(info.Belegfeld_1 + ": " + (br.Error != null ? br.Error.ErrorMsg : "PDF"));
                                continue;
                            }
                        }
                        nDone++;
                    }
                    catch (Exception ex)
                    {
                        errors.Add(info.Belegfeld_1 + ": " + ex.Message);
                    }
                    finally
                    {
                        try { Directory.Delete(tmp, true); } catch (IOException) { }
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            string msg = string.Format("{0} von {1} Dokument(en) exportiert.", nDone, sel.Count);
            if (errors.Count > 0)
                msg += "\n\n" + string.Join("\n", errors);
            MessageBox.Show(msg, "Export", MessageBoxButtons.OK, errors.Count > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        /// <summary>
        /// Joins all frames of the given TIFF files into one multi-page TIFF.
        /// </summary>
        private static void WriteMultiTiff(string[] tifs, string target)
        {
            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/tiff");
            Image first = null;
            List<Image> open = new List<Image>();
            try
            {
                foreach (string f in tifs)
                {
                    Image img = Image.FromFile(f);
                    open.Add(img);
                    int frames = img.GetFrameCount(FrameDimension.Page);
                    for (int i = 0; i < frames; i++)
                    {
                        img.SelectActiveFrame(FrameDimension.Page, i);
                        if (first == null)
                        {
                            first = img;
                            using (EncoderParameters p = new EncoderParameters(1))
                            {
                                p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                                first.Save(target, codec, p);
                            }
                        }
                        else
                        {
                            using (EncoderParameters p = new EncoderParameters(1))
                            {
                                p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                                first.SaveAdd(img, p);
                            }
                        }
                    }
                }
                if (first != null)
                {
                    using (EncoderParameters p = new EncoderParameters(1))
                    {
                        p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                        first.SaveAdd(p);
                    }
                }
            }
            finally
            {
                foreach (Image img in open)
                    img.Dispose();
            }
        }

        #endregion

        #region Column profile and appearances

        private string ColumnProfileKey(UltraGrid grid)
        {
            string keys = string.Join(",", grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Select(c => c.Key));
            string hash = MD5Std.ComputeMD5(keys);
            if (grid == _ugMain)
                _strColumnHash = hash;
            return "UAJournal_" + grid.Name + "_" + hash;
        }

        /// <summary>
        /// Applies the user's stored column order and widths to both grids. A stored profile
        /// belongs to one set of columns; a grid with other columns keeps its designed layout.
        /// </summary>
        private void LoadColumnProfile()
        {
            using (OdbcConnection con = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                con.Open();
                foreach (UltraGrid grid in new[] { _ugMain, _ugSplit })
                {
                    string sValue, sProfile;
                    UAManagement.FENSAREX.User.LoadUserSetting(_Context.UserContext.Data.StrKuerzel, ColumnProfileKey(grid), out sValue, out sProfile, con);
                    if (string.IsNullOrEmpty(sProfile))
                        continue;
                    grid.BeginUpdate();
                    try
                    {
                        // "KEY,position,width;KEY,position,width;..."
                        foreach (string entry in sProfile.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string[] parts = entry.Split(',');
                            int pos, width;
                            if (parts.Length != 3 || !grid.DisplayLayout.Bands[0].Columns.Exists(parts[0])
                                || !int.TryParse(parts[1], out pos) || !int.TryParse(parts[2], out width))
                                continue;
                            UltraGridColumn col = grid.DisplayLayout.Bands[0].Columns[parts[0]];
                            col.Header.VisiblePosition = pos;
                            col.Width = width;
                        }
                    }
                    finally
                    {
                        grid.EndUpdate();
                    }
                }
            }
        }

        private void SaveColumnProfile(UltraGrid grid)
        {
            // Layout changes while the profile is applied are not the user's.
            if (grid.IsUpdating || _Context?.UserContext == null)
                return;
            string sProfile = string.Join(";", grid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>()
                .Select(c => c.Key + "," + c.Header.VisiblePosition + "," + c.Width));
            using (OdbcConnection con = new OdbcConnection(_Context.SystemContext.Data.DBContext.ConnStrUD))
            {
                UAManagement.FENSAREX.User.SaveUserSettingExt(_Context.UserContext.Data.StrKuerzel, ColumnProfileKey(grid), "", sProfile, con);
            }
        }

        /// <summary>
        /// Adds the row appearances InitializeRow uses, once per layout.
        /// </summary>
        private void BuildApperance()
        {
            if (_ugMain.DisplayLayout.Appearances.Exists(APP_DELETED))
                return;
            Infragistics.Win.Appearance app = _ugMain.DisplayLayout.Appearances.Add(APP_DELETED);
            app.ForeColor = Color.Gray;
            app.FontData.Strikeout = DefaultableBoolean.True;
        }

        #endregion
    }
}
