// Stand-in for Infragistics.Documents.Excel (the Infragistics spreadsheet writer): a workbook of worksheets with cell
// values that saves a real spreadsheet file - Office Open XML (.xlsx) or, for any other name, SpreadsheetML 2003 XML,
// which Excel and LibreOffice open as .xls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;

namespace Infragistics.Documents.Excel
{
    public enum WorkbookFormat { Excel97To2003, Excel2007 }

    public class Workbook
    {
        public Workbook() : this(WorkbookFormat.Excel97To2003) { }
        public Workbook(WorkbookFormat format) { CurrentFormat = format; Worksheets = new WorksheetCollection(this); }
        public WorkbookFormat CurrentFormat { get; private set; }
        public WorksheetCollection Worksheets { get; private set; }
        public void SetCurrentFormat(WorkbookFormat format) { CurrentFormat = format; }

        public void Save(string fileName)
        {
            bool xlsx = string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase);
            using (var fs = File.Create(fileName)) { if (xlsx) SaveXlsx(fs); else SaveSpreadsheetMl(fs); }
        }

        public void Save(Stream stream)
        {
            if (CurrentFormat == WorkbookFormat.Excel2007) SaveXlsx(stream); else SaveSpreadsheetMl(stream);
        }

        void SaveSpreadsheetMl(Stream stream)
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("Styles", ss);
                w.WriteStartElement("Style", ss); w.WriteAttributeString("ss", "ID", ss, "hdr");
                w.WriteStartElement("Font", ss); w.WriteAttributeString("ss", "Bold", ss, "1"); w.WriteEndElement();
                w.WriteEndElement();
                w.WriteStartElement("Style", ss); w.WriteAttributeString("ss", "ID", ss, "date");
                w.WriteStartElement("NumberFormat", ss); w.WriteAttributeString("ss", "Format", ss, "General Date"); w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
                foreach (var sheet in Worksheets)
                {
                    w.WriteStartElement("Worksheet", ss);
                    w.WriteAttributeString("ss", "Name", ss, sheet.Name);
                    w.WriteStartElement("Table", ss);
                    foreach (var row in sheet.Rows.Ordered())
                    {
                        w.WriteStartElement("Row", ss);
                        w.WriteAttributeString("ss", "Index", ss, (row.Index + 1).ToString(CultureInfo.InvariantCulture));
                        foreach (var cell in row.Cells.Ordered())
                        {
                            if (cell.Value == null || cell.Value == DBNull.Value) continue;
                            w.WriteStartElement("Cell", ss);
                            w.WriteAttributeString("ss", "Index", ss, (cell.ColumnIndex + 1).ToString(CultureInfo.InvariantCulture));
                            string type, text;
                            Classify(cell.Value, out type, out text);
                            if (type == "DateTime") w.WriteAttributeString("ss", "StyleID", ss, "date");
                            else if (cell.Bold) w.WriteAttributeString("ss", "StyleID", ss, "hdr");
                            w.WriteStartElement("Data", ss);
                            w.WriteAttributeString("ss", "Type", ss, type);
                            w.WriteString(text);
                            w.WriteEndElement();
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndDocument();
            }
        }

        static void Classify(object v, out string type, out string text)
        {
            if (v is DateTime) { type = "DateTime"; text = ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture); return; }
            if (v is bool) { type = "Boolean"; text = (bool)v ? "1" : "0"; return; }
            if (v is byte || v is sbyte || v is short || v is ushort || v is int || v is uint || v is long || v is ulong || v is float || v is double || v is decimal)
            { type = "Number"; text = Convert.ToString(v, CultureInfo.InvariantCulture); return; }
            type = "String"; text = Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        void SaveXlsx(Stream stream)
        {
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                var sheets = Worksheets.ToList();
                var ct = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">"
                    + "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/>"
                    + "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>");
                var wb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>");
                var rels = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">");
                for (int i = 0; i < sheets.Count; i++)
                {
                    int n = i + 1;
                    ct.Append("<Override PartName=\"/xl/worksheets/sheet" + n + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    wb.Append("<sheet name=\"" + Esc(sheets[i].Name) + "\" sheetId=\"" + n + "\" r:id=\"rId" + n + "\"/>");
                    rels.Append("<Relationship Id=\"rId" + n + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet" + n + ".xml\"/>");
                    Write(zip, "xl/worksheets/sheet" + n + ".xml", SheetXml(sheets[i]));
                }
                ct.Append("</Types>");
                wb.Append("</sheets></workbook>");
                rels.Append("</Relationships>");
                Write(zip, "[Content_Types].xml", ct.ToString());
                Write(zip, "_rels/.rels", "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Write(zip, "xl/workbook.xml", wb.ToString());
                Write(zip, "xl/_rels/workbook.xml.rels", rels.ToString());
            }
        }

        static string SheetXml(Worksheet sheet)
        {
            var sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
            foreach (var row in sheet.Rows.Ordered())
            {
                sb.Append("<row r=\"" + (row.Index + 1) + "\">");
                foreach (var cell in row.Cells.Ordered())
                {
                    var v = cell.Value;
                    if (v == null || v == DBNull.Value) continue;
                    string r = ColumnName(cell.ColumnIndex) + (row.Index + 1);
                    string type, text;
                    Classify(v, out type, out text);
                    if (type == "Number") sb.Append("<c r=\"" + r + "\"><v>" + text + "</v></c>");
                    else if (type == "Boolean") sb.Append("<c r=\"" + r + "\" t=\"b\"><v>" + text + "</v></c>");
                    else
                    {
                        if (type == "DateTime") text = ((DateTime)v).ToString(CultureInfo.CurrentCulture);
                        sb.Append("<c r=\"" + r + "\" t=\"inlineStr\"><is><t xml:space=\"preserve\">" + Esc(text) + "</t></is></c>");
                    }
                }
                sb.Append("</row>");
            }
            sb.Append("</sheetData></worksheet>");
            return sb.ToString();
        }

        static string ColumnName(int index)
        {
            string s = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26) s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }

        static string Esc(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s ?? "")
            {
                if (c == '&') sb.Append("&amp;"); else if (c == '<') sb.Append("&lt;"); else if (c == '>') sb.Append("&gt;"); else if (c == '"') sb.Append("&quot;");
                else if (c < 0x20 && c != '\t' && c != '\n' && c != '\r') continue;
                else sb.Append(c);
            }
            return sb.ToString();
        }

        static void Write(ZipArchive zip, string name, string content)
        {
            var e = zip.CreateEntry(name);
            using (var s = e.Open()) { var b = new UTF8Encoding(false).GetBytes(content); s.Write(b, 0, b.Length); }
        }
    }

    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly Workbook workbook;
        readonly List<Worksheet> list = new List<Worksheet>();
        internal WorksheetCollection(Workbook workbook) { this.workbook = workbook; }
        public int Count { get { return list.Count; } }
        public Worksheet this[int index] { get { return list[index]; } }
        public Worksheet this[string name] { get { return list.First(s => s.Name == name); } }
        public Worksheet Add(string name) { var s = new Worksheet(workbook, name); list.Add(s); return s; }
        public IEnumerator<Worksheet> GetEnumerator() { return list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal Worksheet(Workbook workbook, string name) { Workbook = workbook; Name = name; Rows = new WorksheetRowCollection(); }
        public Workbook Workbook { get; private set; }
        public string Name { get; set; }
        public WorksheetRowCollection Rows { get; private set; }
    }

    public class WorksheetRowCollection
    {
        readonly Dictionary<int, WorksheetRow> rows = new Dictionary<int, WorksheetRow>();
        public WorksheetRow this[int index]
        {
            get { WorksheetRow r; if (!rows.TryGetValue(index, out r)) rows[index] = r = new WorksheetRow(index); return r; }
        }
        internal IEnumerable<WorksheetRow> Ordered() { return rows.Values.OrderBy(r => r.Index); }
    }

    public class WorksheetRow
    {
        internal WorksheetRow(int index) { Index = index; Cells = new WorksheetCellCollection(); }
        public int Index { get; private set; }
        public WorksheetCellCollection Cells { get; private set; }
    }

    public class WorksheetCellCollection
    {
        readonly Dictionary<int, WorksheetCell> cells = new Dictionary<int, WorksheetCell>();
        public WorksheetCell this[int index]
        {
            get { WorksheetCell c; if (!cells.TryGetValue(index, out c)) cells[index] = c = new WorksheetCell(index); return c; }
        }
        internal IEnumerable<WorksheetCell> Ordered() { return cells.Values.OrderBy(c => c.ColumnIndex); }
    }

    public class WorksheetCell
    {
        internal WorksheetCell(int columnIndex) { ColumnIndex = columnIndex; }
        public int ColumnIndex { get; private set; }
        public object Value { get; set; }
        /// <summary>Written in bold (the exporter's header row).</summary>
        internal bool Bold { get; set; }
    }
}

namespace Infragistics.Excel
{
    /// <summary>Stand-in for the older name of the Infragistics spreadsheet library; its format names match Infragistics.Documents.Excel.</summary>
    public enum WorkbookFormat { Excel97To2003, Excel2007 }
}
