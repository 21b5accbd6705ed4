// Stand-in for the Infragistics grid exporters and print document: UltraGridExcelExporter (writes the grid's visible
// columns and rows to a spreadsheet through Infragistics.Documents.Excel), UltraGridDocumentExporter (writes them as a
// plain table to a PDF file) and UltraGridPrintDocument.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid
{
    internal static class GridExport
    {
        internal static List<UltraGridColumn> Columns(UltraGrid grid)
        {
            if (grid.DisplayLayout.Bands.Count == 0) return new List<UltraGridColumn>();
            return grid.DisplayLayout.Bands[0].Columns
                .Where(c => !c.Hidden && c.dgvColumn != null && c.dgvColumn.DataGridView != null)
                .OrderBy(c => c.dgvColumn.DisplayIndex)
                .ToList();
        }

        internal static IEnumerable<UltraGridRow> Rows(UltraGrid grid)
        {
            return grid.Rows.Where(r => !r.Hidden && !r.IsFilteredOut).ToList();
        }

        /// <summary>Value as written to a spreadsheet: value-list columns give their display text.</summary>
        internal static object CellValue(UltraGridCell cell)
        {
            var v = cell.Value;
            if (v == null || v == DBNull.Value) return null;
            if (cell.Column.ValueList != null) return cell.Text;
            if (v is string || v is DateTime || v is bool || v.GetType().IsPrimitive || v is decimal) return v;
            return cell.Text;
        }
    }

    public class UltraGridPrintDocument : PrintDocument
    {
        public UltraGridPrintDocument() { }
        public UltraGridPrintDocument(IContainer container) { if (container != null) container.Add(this); }
        public UltraGrid Grid { get; set; }
    }
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class RowExportingEventArgs : CancelEventArgs
    {
        public RowExportingEventArgs(UltraGridRow gridRow, int currentRowIndex) { GridRow = gridRow; CurrentRowIndex = currentRowIndex; }
        public UltraGridRow GridRow { get; private set; }
        public int CurrentRowIndex { get; private set; }
    }
    public delegate void RowExportingEventHandler(object sender, RowExportingEventArgs e);

    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }
        public UltraGridExcelExporter(IContainer container) { if (container != null) container.Add(this); }

        public event RowExportingEventHandler RowExporting;

        public Workbook Export(UltraGrid grid, string fileName)
        {
            var format = string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase) ? WorkbookFormat.Excel2007 : WorkbookFormat.Excel97To2003;
            var wb = new Workbook(format);
            Export(grid, wb);
            wb.Save(fileName);
            return wb;
        }

        public Workbook Export(UltraGrid grid, Workbook workbook)
        {
            var sheet = workbook.Worksheets.Count > 0 ? workbook.Worksheets[0] : workbook.Worksheets.Add("Sheet1");
            Export(grid, sheet);
            return workbook;
        }

        public Workbook Export(UltraGrid grid, Worksheet worksheet) { return Export(grid, worksheet, 0, 0); }

        public Workbook Export(UltraGrid grid, Worksheet worksheet, int startRow, int startColumn)
        {
            var cols = GridExport.Columns(grid);
            for (int c = 0; c < cols.Count; c++)
            {
                var cell = worksheet.Rows[startRow].Cells[startColumn + c];
                cell.Value = cols[c].Header.Caption;
                cell.Bold = true;
            }
            int r = startRow + 1;
            foreach (var row in GridExport.Rows(grid))
            {
                var h = RowExporting;
                if (h != null)
                {
                    var e = new RowExportingEventArgs(row, r);
                    h(this, e);
                    if (e.Cancel) continue;
                }
                for (int c = 0; c < cols.Count; c++)
                    worksheet.Rows[r].Cells[startColumn + c].Value = GridExport.CellValue(row.Cells[cols[c]]);
                r++;
            }
            return worksheet.Workbook;
        }
    }
}

namespace Infragistics.Win.UltraWinGrid.DocumentExport
{
    public enum GridExportFileFormat { PDF }

    public class RowExportingEventArgs : CancelEventArgs
    {
        public RowExportingEventArgs(UltraGridRow gridRow) { GridRow = gridRow; }
        public UltraGridRow GridRow { get; private set; }
    }

    /// <summary>Writes the grid's visible columns and rows as a text table to a PDF file (landscape A4, Helvetica).</summary>
    public class UltraGridDocumentExporter : Component
    {
        public UltraGridDocumentExporter() { }
        public UltraGridDocumentExporter(IContainer container) { if (container != null) container.Add(this); }

        public event EventHandler<RowExportingEventArgs> RowExporting;

        public void Export(UltraGrid grid, string fileName, GridExportFileFormat format)
        {
            var cols = GridExport.Columns(grid);
            var lines = new List<string[]>();
            lines.Add(cols.Select(c => c.Header.Caption).ToArray());
            foreach (var row in GridExport.Rows(grid))
            {
                var h = RowExporting;
                if (h != null) { var e = new RowExportingEventArgs(row); h(this, e); if (e.Cancel) continue; }
                lines.Add(cols.Select(c => row.Cells[c].Text).ToArray());
            }
            var widths = cols.Select(c => Math.Max(20, c.Width)).ToArray();
            PdfTable.Write(fileName, lines, widths);
        }
    }

    static class PdfTable
    {
        const float PageW = 842, PageH = 595, Margin = 30, FontSize = 7, LineH = 10;

        internal static void Write(string fileName, List<string[]> lines, int[] widths)
        {
            float total = widths.Sum();
            float scale = total <= 0 ? 1 : Math.Min(1f, (PageW - 2 * Margin) / total);
            var xs = new float[widths.Length];
            float x = Margin;
            for (int i = 0; i < widths.Length; i++) { xs[i] = x; x += widths[i] * scale; }
            int perPage = (int)((PageH - 2 * Margin) / LineH) - 1;
            var pages = new List<string>();
            var header = lines.Count > 0 ? lines[0] : new string[0];
            var body = lines.Skip(1).ToList();
            int pageCount = Math.Max(1, (body.Count + perPage - 1) / perPage);
            for (int p = 0; p < pageCount; p++)
            {
                var sb = new StringBuilder();
                float y = PageH - Margin;
                AppendLine(sb, header, xs, widths, scale, y, "F2");
                y -= LineH;
                foreach (var l in body.Skip(p * perPage).Take(perPage)) { AppendLine(sb, l, xs, widths, scale, y, "F1"); y -= LineH; }
                pages.Add(sb.ToString());
            }
            WritePdf(fileName, pages);
        }

        static void AppendLine(StringBuilder sb, string[] cells, float[] xs, int[] widths, float scale, float y, string font)
        {
            for (int i = 0; i < cells.Length && i < xs.Length; i++)
            {
                string t = cells[i] ?? "";
                int maxChars = (int)(widths[i] * scale / (FontSize * 0.5f));
                if (t.Length > maxChars) t = t.Substring(0, Math.Max(0, maxChars));
                t = t.Replace("\r", " ").Replace("\n", " ");
                sb.AppendFormat(CultureInfo.InvariantCulture, "BT /{0} {1} Tf {2:0.##} {3:0.##} Td ({4}) Tj ET\n", font, FontSize, xs[i], y, Escape(t));
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)"); }

        static void WritePdf(string fileName, List<string> pages)
        {
            var enc = Encoding.GetEncoding(1252);
            var objects = new List<byte[]>();
            int n = pages.Count;
            // 1 catalog, 2 pages, 3 font, 4 bold font, then per page: page, content
            var kids = string.Join(" ", Enumerable.Range(0, n).Select(i => (5 + 2 * i) + " 0 R"));
            objects.Add(enc.GetBytes("<< /Type /Catalog /Pages 2 0 R >>"));
            objects.Add(enc.GetBytes("<< /Type /Pages /Kids [" + kids + "] /Count " + n + " >>"));
            objects.Add(enc.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>"));
            objects.Add(enc.GetBytes("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>"));
            for (int i = 0; i < n; i++)
            {
                objects.Add(enc.GetBytes(string.Format(CultureInfo.InvariantCulture,
                    "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0} {1}] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents {2} 0 R >>", PageW, PageH, 6 + 2 * i)));
                var content = enc.GetBytes(pages[i]);
                var head = enc.GetBytes("<< /Length " + content.Length + " >>\nstream\n");
                var tail = enc.GetBytes("\nendstream");
                objects.Add(head.Concat(content).Concat(tail).ToArray());
            }
            using (var fs = File.Create(fileName))
            {
                var offsets = new List<long>();
                WriteAscii(fs, "%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(fs.Position);
                    WriteAscii(fs, (i + 1) + " 0 obj\n");
                    fs.Write(objects[i], 0, objects[i].Length);
                    WriteAscii(fs, "\nendobj\n");
                }
                long xref = fs.Position;
                var sb = new StringBuilder();
                sb.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
                foreach (var o in offsets) sb.Append(o.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
                sb.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                WriteAscii(fs, sb.ToString());
            }
        }

        static void WriteAscii(Stream s, string text) { var b = Encoding.ASCII.GetBytes(text); s.Write(b, 0, b.Length); }
    }
}
