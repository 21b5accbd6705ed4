// Stand-in for DevExpress XtraReports (XtraReport, bands, XRTable/XRTableRow/XRTableCell, XRLabel) as used by
// the ReWe plug-ins 001/002. The report lays out its bands on pages of a WinForms PrintDocument with
// System.Drawing: top margin band, page header on every page, one detail band per record of DataSource,
// bottom margin band. PrintDialog/Print print that document (a printer must be installed); ShowPreview draws
// the pages into images and shows them in a window of its own; ExportToCsv writes the
// text of the same bands (one line per table row, labels of one line together) to a CSV file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRSummary
    {
        public string FormatString { get; set; } = "";
    }

    public class XRControlScripts
    {
        public string OnTextChanged { get; set; }
    }

    public class StylePriority
    {
        public bool UseBackColor { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseFont { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    /// <summary>Binds a property (only "Text" is used) to a member of each record of the data source.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        { PropertyName = propertyName; DataSource = dataSource; DataMember = dataMember; FormatString = formatString; }
        public string PropertyName { get; }
        public object DataSource { get; }
        public string DataMember { get; }
        public string FormatString { get; }

        internal string Evaluate(object record)
        {
            if (record == null) return "";
            var prop = TypeDescriptor.GetProperties(record).Find(DataMember, false);
            object value = prop?.GetValue(record);
            if (string.IsNullOrEmpty(FormatString)) return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
            return string.Format(CultureInfo.CurrentCulture, FormatString, value);
        }
    }

    public class XRBindingCollection : List<XRBinding>
    {
        public XRBinding Add(string propertyName, object dataSource, string dataMember) => Add(propertyName, dataSource, dataMember, null);
        public XRBinding Add(string propertyName, object dataSource, string dataMember, string formatString)
        {
            var b = new XRBinding(propertyName, dataSource, dataMember, formatString);
            Add(b);
            return b;
        }
    }

    /// <summary>Report element. Unset style values (font, borders, colours, alignment) come from the parent.</summary>
    public class XRControl : Component, ISupportInitialize
    {
        private DXFont _font;
        private BorderSide? _borders;
        private Color? _borderColor;
        private Color? _backColor;
        private TextAlignment? _textAlignment;

        public string Name { get; set; }
        public PointFloat LocationFloat { get; set; }
        public SizeF SizeF { get; set; }
        public PaddingInfo Padding { get; set; } = new PaddingInfo(0, 0, 0, 0, 100F);
        public virtual string Text { get; set; } = "";
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRBindingCollection DataBindings { get; } = new XRBindingCollection();
        internal XRControl Parent { get; set; }

        public DXFont Font { get => _font ?? Parent?.Font ?? new DXFont("Arial", 9.75F); set => _font = value; }
        public BorderSide Borders { get => _borders ?? Parent?.Borders ?? BorderSide.None; set => _borders = value; }
        public Color BorderColor { get => _borderColor ?? Parent?.BorderColor ?? Color.Black; set => _borderColor = value; }
        public Color BackColor { get => _backColor ?? Color.Transparent; set => _backColor = value; }
        public TextAlignment TextAlignment { get => _textAlignment ?? Parent?.TextAlignment ?? TextAlignment.TopLeft; set => _textAlignment = value; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>Text shown for the given record: the bound value if a Text binding exists.</summary>
        internal string TextFor(object record)
        {
            var b = DataBindings.FirstOrDefault(x => x.PropertyName == "Text");
            return b == null ? Text : b.Evaluate(record);
        }

        internal RectangleF Bounds(PointF origin) => new RectangleF(origin.X + LocationFloat.X, origin.Y + LocationFloat.Y, SizeF.Width, SizeF.Height);

        internal virtual void Draw(Graphics g, RectangleF r, object record) => DrawBox(g, r, TextFor(record));

        internal void DrawBox(Graphics g, RectangleF r, string text)
        {
            var back = BackColor;
            if (back.A != 0) using (var b = new SolidBrush(back)) g.FillRectangle(b, r);
            var inner = new RectangleF(r.X + Padding.Left, r.Y + Padding.Top, r.Width - Padding.Left - Padding.Right, r.Height - Padding.Top - Padding.Bottom);
            using (var font = Font.ToFont())
            using (var brush = new SolidBrush(Color.Black))
            using (var fmt = MakeFormat(TextAlignment, (this as XRLabel)?.Multiline ?? true))
                g.DrawString(text ?? "", font, brush, inner, fmt);
            var sides = Borders;
            if (sides == BorderSide.None) return;
            using (var pen = new Pen(BorderColor))
            {
                if ((sides & BorderSide.Left) != 0) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                if ((sides & BorderSide.Top) != 0) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                if ((sides & BorderSide.Right) != 0) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
                if ((sides & BorderSide.Bottom) != 0) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
            }
        }

        private static StringFormat MakeFormat(TextAlignment a, bool wrap)
        {
            var f = new StringFormat();
            if (!wrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            f.Trimming = StringTrimming.EllipsisCharacter;
            string n = a.ToString();
            f.LineAlignment = n.StartsWith("Top") ? StringAlignment.Near : n.StartsWith("Middle") ? StringAlignment.Center : StringAlignment.Far;
            f.Alignment = n.EndsWith("Left") ? StringAlignment.Near : n.EndsWith("Center") ? StringAlignment.Center : StringAlignment.Far;
            return f;
        }

        /// <summary>Lines of text this control contributes to a text export.</summary>
        internal virtual IEnumerable<string[]> TextLines(object record) { yield return new[] { TextFor(record) }; }
    }

    public class XRControlCollection : List<XRControl>
    {
        private readonly XRControl _owner;
        internal XRControlCollection(XRControl owner) { _owner = owner; }
        public new void Add(XRControl c) { c.Parent = _owner; base.Add(c); }
        public void AddRange(XRControl[] controls) { foreach (var c in controls) Add(c); }
    }

    public class XRLabel : XRControl
    {
        public bool Multiline { get; set; }
        public XRSummary Summary { get; set; } = new XRSummary();
        public XRControlScripts Scripts { get; } = new XRControlScripts();
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1;
    }

    public class XRTableCellCollection : List<XRTableCell>
    {
        private readonly XRControl _owner;
        internal XRTableCellCollection(XRControl owner) { _owner = owner; }
        public void AddRange(XRTableCell[] cells) { foreach (var c in cells) { c.Parent = _owner; Add(c); } }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow() { Cells = new XRTableCellCollection(this); }
        public XRTableCellCollection Cells { get; }
        public double Weight { get; set; } = 1;
    }

    public class XRTableRowCollection : List<XRTableRow>
    {
        private readonly XRControl _owner;
        internal XRTableRowCollection(XRControl owner) { _owner = owner; }
        public void AddRange(XRTableRow[] rows) { foreach (var r in rows) { r.Parent = _owner; Add(r); } }
    }

    /// <summary>Table: rows share the height by their weights, cells share the width by theirs.</summary>
    public class XRTable : XRControl
    {
        public XRTable() { Rows = new XRTableRowCollection(this); }
        public XRTableRowCollection Rows { get; }

        internal override void Draw(Graphics g, RectangleF r, object record)
        {
            double rowSum = Rows.Sum(x => x.Weight);
            float y = r.Y;
            foreach (var row in Rows)
            {
                float h = (float)(r.Height * row.Weight / rowSum);
                double cellSum = row.Cells.Sum(c => c.Weight);
                float x = r.X;
                foreach (var cell in row.Cells)
                {
                    float w = (float)(r.Width * cell.Weight / cellSum);
                    cell.Draw(g, new RectangleF(x, y, w, h), record);
                    x += w;
                }
                y += h;
            }
        }

        internal override IEnumerable<string[]> TextLines(object record)
            => Rows.Select(row => row.Cells.Select(c => c.TextFor(record)).ToArray());
    }

    public class Band : XRControl
    {
        public Band() { Controls = new XRControlCollection(this); }
        public XRControlCollection Controls { get; }
        public float HeightF { get; set; }

        internal void Draw(Graphics g, PointF origin, object record)
        {
            foreach (var c in Controls) c.Draw(g, c.Bounds(origin), record);
        }

        /// <summary>Text lines of the band: tables give one line per row, controls on the same line are joined.</summary>
        internal IEnumerable<string[]> TextLines(object record)
        {
            foreach (var line in Controls.GroupBy(c => (int)Math.Round(c.LocationFloat.Y)).OrderBy(grp => grp.Key))
            {
                var ordered = line.OrderBy(c => c.LocationFloat.X).ToList();
                if (ordered.Count == 1) { foreach (var l in ordered[0].TextLines(record)) yield return l; continue; }
                yield return ordered.SelectMany(c => c.TextLines(record).SelectMany(x => x)).ToArray();
            }
        }
    }

    public class DetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class PageHeaderBand : Band { }

    public class BandCollection : List<Band>
    {
        private readonly XRControl _owner;
        internal BandCollection(XRControl owner) { _owner = owner; }
        public void AddRange(Band[] bands) { foreach (var b in bands) { b.Parent = _owner; Add(b); } }
    }

    /// <summary>Report: bands laid out on pages (report units are hundredths of an inch).</summary>
    public class XtraReport : XRControl
    {
        public XtraReport() { Bands = new BandCollection(this); }
        public BandCollection Bands { get; }
        public object DataSource { get; set; }
        public bool Landscape { get; set; }
        public DXMargins Margins { get; set; } = new DXMargins(100, 100, 100, 100);
        public int PageHeight { get; set; } = 1100;
        public int PageWidth { get; set; } = 850;
        public string Version { get; set; }

        private T BandOf<T>() where T : Band => Bands.OfType<T>().FirstOrDefault();

        private List<object> Records()
        {
            var list = new List<object>();
            if (DataSource is IListSource ls) foreach (var o in ls.GetList()) list.Add(o);
            else if (DataSource is IEnumerable e && !(DataSource is string)) foreach (var o in e) list.Add(o);
            else if (DataSource != null) list.Add(DataSource);
            return list;
        }

        /// <summary>Draws one page (units: hundredths of an inch) starting at record "next"; returns whether
        /// records are left for further pages.</summary>
        private bool DrawPage(Graphics g, float pageHeight, List<object> records, ref int next)
        {
            float left = Margins.Left, top = Margins.Top;
            float bottom = pageHeight - Margins.Bottom;
            object first = records.Count > 0 ? records[Math.Min(next, records.Count - 1)] : null;
            BandOf<TopMarginBand>()?.Draw(g, new PointF(left, 0), first);
            float y = top;
            var header = BandOf<PageHeaderBand>();
            if (header != null) { header.Draw(g, new PointF(left, y), first); y += header.HeightF; }
            var detail = BandOf<DetailBand>();
            if (detail != null)
            {
                float dh = Math.Max(1, detail.HeightF);
                do
                {
                    if (next >= records.Count) break;
                    detail.Draw(g, new PointF(left, y), records[next]);
                    y += dh;
                    next++;
                } while (y + dh <= bottom);
            }
            BandOf<BottomMarginBand>()?.Draw(g, new PointF(left, bottom), first);
            return detail != null && next < records.Count;
        }

        /// <summary>Page size as oriented (Landscape: the longer side across), in hundredths of an inch.</summary>
        private Size OrientedPageSize()
        {
            int small = Math.Min(PageWidth, PageHeight), large = Math.Max(PageWidth, PageHeight);
            return Landscape ? new Size(large, small) : new Size(small, large);
        }

        /// <summary>PrintDocument that draws the report's pages.</summary>
        private PrintDocument CreatePrintDocument()
        {
            var doc = new PrintDocument { DocumentName = Name ?? GetType().Name };
            doc.DefaultPageSettings.Landscape = Landscape;
            doc.DefaultPageSettings.PaperSize = new PaperSize("Report", Math.Min(PageWidth, PageHeight), Math.Max(PageWidth, PageHeight));
            doc.DefaultPageSettings.Margins = new Margins((int)Margins.Left, (int)Margins.Right, (int)Margins.Top, (int)Margins.Bottom);
            var records = Records();
            int next = 0;
            doc.BeginPrint += (s, e) => next = 0;
            doc.PrintPage += (s, e) =>
            {
                e.Graphics.PageUnit = GraphicsUnit.Display;
                e.HasMorePages = DrawPage(e.Graphics, e.PageBounds.Height, records, ref next);
            };
            return doc;
        }

        /// <summary>The pages as images at 96 dpi.</summary>
        private List<Bitmap> RenderPages()
        {
            var records = Records();
            var size = OrientedPageSize();
            var pages = new List<Bitmap>();
            int next = 0;
            bool more;
            do
            {
                var bmp = new Bitmap((int)(size.Width * 0.96f), (int)(size.Height * 0.96f));
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Pixel;
                    g.ScaleTransform(0.96f, 0.96f);
                    more = DrawPage(g, size.Height, records, ref next);
                }
                pages.Add(bmp);
            } while (more);
            return pages;
        }

        /// <summary>Shows the print dialog and prints on OK.</summary>
        public DialogResult PrintDialog()
        {
            using (var doc = CreatePrintDocument())
            using (var dlg = new System.Windows.Forms.PrintDialog { Document = doc, UseEXDialog = true })
            {
                var result = dlg.ShowDialog();
                if (result == DialogResult.OK) doc.Print();
                return result;
            }
        }

        /// <summary>Prints on the named printer, or on the default printer for an empty name.</summary>
        public void Print(string printerName)
        {
            using (var doc = CreatePrintDocument())
            {
                if (!string.IsNullOrEmpty(printerName)) doc.PrinterSettings.PrinterName = printerName;
                doc.Print();
            }
        }

        /// <summary>Preview window with the laid-out pages (drawn here, so it needs no printer).</summary>
        public void ShowPreview()
        {
            var pages = RenderPages();
            try
            {
                using (var form = new Form { Text = "Druckvorschau", Size = new Size(1000, 750), StartPosition = FormStartPosition.CenterScreen })
                {
                    var box = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Image = pages[0] };
                    var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
                    panel.Controls.Add(box);
                    int index = 0;
                    var label = new ToolStripLabel();
                    void Show(int i) { index = i; box.Image = pages[i]; label.Text = $"Seite {i + 1} von {pages.Count}"; }
                    var bar = new ToolStrip();
                    bar.Items.Add(new ToolStripButton("<", null, (s, e) => { if (index > 0) Show(index - 1); }));
                    bar.Items.Add(label);
                    bar.Items.Add(new ToolStripButton(">", null, (s, e) => { if (index < pages.Count - 1) Show(index + 1); }));
                    Show(0);
                    form.Controls.Add(panel);
                    form.Controls.Add(bar);
                    form.ShowDialog();
                }
            }
            finally
            {
                foreach (var p in pages) p.Dispose();
            }
        }

        /// <summary>Writes the text of the report (top margin, page header, one detail per record, bottom margin)
        /// as CSV, separated by the current culture's list separator.</summary>
        public void ExportToCsv(string path)
        {
            string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var records = Records();
            object first = records.FirstOrDefault();
            var lines = new List<string[]>();
            void Add(Band b, object rec) { if (b != null) lines.AddRange(b.TextLines(rec)); }
            Add(BandOf<TopMarginBand>(), first);
            Add(BandOf<PageHeaderBand>(), first);
            foreach (var r in records) Add(BandOf<DetailBand>(), r);
            Add(BandOf<BottomMarginBand>(), first);
            var sb = new StringBuilder();
            foreach (var line in lines)
                sb.AppendLine(string.Join(sep, line.Select(f => Quote(f ?? "", sep))));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        private static string Quote(string field, string sep)
            => field.Contains(sep) || field.Contains("\"") || field.Contains("\n") ? "\"" + field.Replace("\"", "\"\"") + "\"" : field;
    }
}
