// Stand-in for DrawTools' shape classes (rectangle/ellipse, polyline/polygon/path, text),
// drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using SVGLib;

namespace Draw
{
    public class DrawRectangle : DrawObject
    {
        RectangleF _rect;
        readonly bool _ellipse;

        public DrawRectangle(bool ellipse, float x, float y, float width, float height)
        {
            _ellipse = ellipse;
            _rect = new RectangleF(x, y, width, height);
        }

        public RectangleF Rectangle => _rect;

        public override void Draw(Graphics g)
        {
            using (Brush b = MakeBrush())
            using (Pen p = MakePen())
            {
                if (b != null) { if (_ellipse) g.FillEllipse(b, _rect); else g.FillRectangle(b, _rect); }
                if (p != null) { if (_ellipse) g.DrawEllipse(p, _rect); else g.DrawRectangle(p, _rect.X, _rect.Y, _rect.Width, _rect.Height); }
            }
        }

        public override void Resize(float fx, float fy)
        {
            _rect = new RectangleF(_rect.X * fx, _rect.Y * fy, _rect.Width * fx, _rect.Height * fy);
            StrokeWidth *= fx;
        }
    }

    public class DrawPath : DrawObject
    {
        GraphicsPath _path;

        public DrawPath(PointF[] points, bool closed)
        {
            _path = new GraphicsPath();
            if (points.Length > 1) _path.AddLines(points);
            if (closed) _path.CloseFigure();
        }

        public DrawPath(PointF[] points) : this(points, false)
        {
        }

        public DrawPath(string d)
        {
            _path = PathParser.Parse(d);
        }

        public override void Draw(Graphics g)
        {
            if (_path.PointCount == 0) return;
            using (Brush b = MakeBrush())
            using (Pen p = MakePen())
            {
                if (b != null) g.FillPath(b, _path);
                if (p != null) g.DrawPath(p, _path);
            }
        }

        public override void Resize(float fx, float fy)
        {
            using (Matrix m = new Matrix(fx, 0, 0, fy, 0, 0)) _path.Transform(m);
            StrokeWidth *= fx;
        }

        public override void Dispose()
        {
            _path.Dispose();
        }
    }

    public class DrawText : DrawObject
    {
        public string Text { get; set; }
        public string FontFamily { get; set; } = "Microsoft Sans Serif";
        public float FontSize { get; set; } = 16f;   // pixels
        public FontStyle FontStyle { get; set; }
        public PointF Location { get; set; }
        /// <summary>True when x/y is the top-left corner (the text element carries width/height), false for an SVG baseline.</summary>
        public bool TopLeft { get; set; }

        internal static DrawText FromSvg(SvgElement e)
        {
            Style st = new Style(e);
            DrawText t = new DrawText();
            t.Text = (e.Value ?? "").Trim();
            for (SvgElement c = e.getChild(); c != null; c = c.getNext())
                if (c.ElementName == "tspan") t.Text += (t.Text.Length > 0 ? " " : "") + (c.Value ?? "").Trim();
            t.Location = new PointF(Len(e, "x", 0), Len(e, "y", 0));
            t.TopLeft = e.GetAttributeValue("width") != null || e.GetAttributeValue("height") != null;
            string ff = st.Get("font-family");
            if (!string.IsNullOrEmpty(ff)) t.FontFamily = ff.Split(',')[0].Trim().Trim('\'', '"');
            string fs = st.Get("font-size");
            if (!string.IsNullOrEmpty(fs)) { try { t.FontSize = ParseSize(fs, Dpi.Y); } catch (FormatException) { } }
            string fw = st.Get("font-weight");
            if (fw == "bold" || fw == "bolder" || fw == "600" || fw == "700" || fw == "800" || fw == "900") t.FontStyle |= FontStyle.Bold;
            if (st.Get("font-style") == "italic") t.FontStyle |= FontStyle.Italic;
            string deco = st.Get("text-decoration") ?? "";
            if (deco.Contains("underline")) t.FontStyle |= FontStyle.Underline;
            if (deco.Contains("line-through")) t.FontStyle |= FontStyle.Strikeout;
            return t;
        }

        public override void Draw(Graphics g)
        {
            if (string.IsNullOrEmpty(Text) || FontSize <= 0) return;
            using (Font f = new Font(FontFamily, FontSize, FontStyle, GraphicsUnit.Pixel))
            using (Brush b = MakeBrush())
            {
                if (b == null) return;
                float y = Location.Y;
                if (!TopLeft)
                {
                    FontFamily fam = f.FontFamily;
                    y -= f.Size * fam.GetCellAscent(FontStyle) / fam.GetEmHeight(FontStyle);
                }
                g.DrawString(Text, f, b, Location.X, y);
            }
        }

        public override void Resize(float fx, float fy)
        {
            Location = new PointF(Location.X * fx, Location.Y * fy);
            FontSize *= fy;
            StrokeWidth *= fx;
        }
    }

    /// <summary>SVG path data (M L H V C S Q T Z, absolute and relative; arcs become straight lines) and point lists.</summary>
    internal static class PathParser
    {
        public static PointF[] Numbers(string s)
        {
            List<float> n = Tokens(s ?? "");
            PointF[] p = new PointF[n.Count / 2];
            for (int i = 0; i < p.Length; i++) p[i] = new PointF(n[2 * i], n[2 * i + 1]);
            return p;
        }

        static List<float> Tokens(string s)
        {
            List<float> r = new List<float>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (char.IsDigit(c) || c == '-' || c == '+' || c == '.')
                {
                    int st = i++;
                    bool dot = c == '.';
                    while (i < s.Length)
                    {
                        char d = s[i];
                        if (char.IsDigit(d)) { i++; continue; }
                        if (d == '.' && !dot) { dot = true; i++; continue; }
                        if ((d == 'e' || d == 'E') && i + 1 < s.Length) { i += (s[i + 1] == '-' || s[i + 1] == '+') ? 2 : 1; continue; }
                        break;
                    }
                    r.Add(float.Parse(s.Substring(st, i - st), NumberStyles.Float, CultureInfo.InvariantCulture));
                }
                else i++;
            }
            return r;
        }

        public static GraphicsPath Parse(string d)
        {
            GraphicsPath path = new GraphicsPath();
            PointF cur = PointF.Empty, start = PointF.Empty, lastCtrl = PointF.Empty;
            char prevCmd = ' ';
            int i = 0;
            while (i < d.Length)
            {
                char cmd = d[i];
                if (!char.IsLetter(cmd)) { i++; continue; }
                int j = i + 1;
                while (j < d.Length && !(char.IsLetter(d[j]) && d[j] != 'e' && d[j] != 'E')) j++;
                List<float> a = Tokens(d.Substring(i + 1, j - i - 1));
                i = j;
                bool rel = char.IsLower(cmd);
                char C = char.ToUpperInvariant(cmd);
                Func<float, float, PointF> P = (x, y) => rel ? new PointF(cur.X + x, cur.Y + y) : new PointF(x, y);
                int k = 0;
                switch (C)
                {
                    case 'Z':
                        path.CloseFigure(); cur = start; break;
                    case 'M':
                        if (a.Count >= 2) { path.StartFigure(); cur = start = P(a[0], a[1]); k = 2; }
                        for (; k + 1 < a.Count; k += 2) { PointF n = P(a[k], a[k + 1]); path.AddLine(cur, n); cur = n; }
                        break;
                    case 'L':
                    case 'T':
                        for (; k + 1 < a.Count; k += 2) { PointF n = P(a[k], a[k + 1]); path.AddLine(cur, n); cur = n; }
                        break;
                    case 'H':
                        for (; k < a.Count; k++) { PointF n = new PointF(rel ? cur.X + a[k] : a[k], cur.Y); path.AddLine(cur, n); cur = n; }
                        break;
                    case 'V':
                        for (; k < a.Count; k++) { PointF n = new PointF(cur.X, rel ? cur.Y + a[k] : a[k]); path.AddLine(cur, n); cur = n; }
                        break;
                    case 'C':
                        for (; k + 5 < a.Count; k += 6)
                        {
                            PointF c1 = P(a[k], a[k + 1]), c2 = P(a[k + 2], a[k + 3]), n = P(a[k + 4], a[k + 5]);
                            path.AddBezier(cur, c1, c2, n); lastCtrl = c2; cur = n;
                        }
                        break;
                    case 'S':
                        for (; k + 3 < a.Count; k += 4)
                        {
                            PointF c1 = (prevCmd == 'C' || prevCmd == 'S') ? new PointF(2 * cur.X - lastCtrl.X, 2 * cur.Y - lastCtrl.Y) : cur;
                            PointF c2 = P(a[k], a[k + 1]), n = P(a[k + 2], a[k + 3]);
                            path.AddBezier(cur, c1, c2, n); lastCtrl = c2; cur = n; prevCmd = 'S';
                        }
                        break;
                    case 'Q':
                        for (; k + 3 < a.Count; k += 4)
                        {
                            PointF q = P(a[k], a[k + 1]), n = P(a[k + 2], a[k + 3]);
                            PointF c1 = new PointF(cur.X + 2f / 3f * (q.X - cur.X), cur.Y + 2f / 3f * (q.Y - cur.Y));
                            PointF c2 = new PointF(n.X + 2f / 3f * (q.X - n.X), n.Y + 2f / 3f * (q.Y - n.Y));
                            path.AddBezier(cur, c1, c2, n); cur = n;
                        }
                        break;
                    case 'A':
                        for (; k + 6 < a.Count; k += 7) { PointF n = P(a[k + 5], a[k + 6]); path.AddLine(cur, n); cur = n; }
                        break;
                }
                prevCmd = C;
            }
            return path;
        }
    }
}
