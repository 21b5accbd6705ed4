// Stand-in for DrawTools' GraphicsList and DrawObject (namespace Draw): shapes read from an
// SVGLib element tree (rect, circle, ellipse, line, polyline, polygon, path, text, and the
// children of g/svg; transforms are not applied) and drawn with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using SVGLib;

namespace Draw
{
    public class GraphicsList
    {
        readonly List<DrawObject> _list = new List<DrawObject>();

        public GraphicsList(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public int Count => _list.Count;
        public DrawObject this[int index] => _list[index];

        /// <summary>Adds the shapes of the element, its following siblings and (for groups) their children.</summary>
        public void AddFromSvg(SvgElement element)
        {
            for (SvgElement e = element; e != null; e = e.getNext())
            {
                switch (e.ElementName)
                {
                    case "g":
                    case "svg":
                    case "a":
                        if (e.getChild() != null) AddFromSvg(e.getChild());
                        break;
                    default:
                        DrawObject o = DrawObject.FromSvg(e);
                        if (o != null) _list.Add(o);
                        break;
                }
            }
        }

        public void Add(DrawObject o) { _list.Add(o); }

        public void Clear()
        {
            foreach (DrawObject o in _list) o.Dispose();
            _list.Clear();
        }

        public void Draw(Graphics g)
        {
            System.Drawing.Drawing2D.SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (DrawObject o in _list) o.Draw(g);
            g.SmoothingMode = old;
        }

        /// <summary>Scales every shape by newScale / oldScale.</summary>
        public void Resize(SizeF newScale, SizeF oldScale)
        {
            float fx = oldScale.Width == 0 ? 1 : newScale.Width / oldScale.Width;
            float fy = oldScale.Height == 0 ? 1 : newScale.Height / oldScale.Height;
            foreach (DrawObject o in _list) o.Resize(fx, fy);
        }
    }

    public abstract class DrawObject : IDisposable
    {
        static PointF s_dpi = new PointF(96f, 96f);

        /// <summary>Resolution used to turn absolute SVG units (pt, mm, in, ...) into pixels.</summary>
        public static PointF Dpi
        {
            get { return s_dpi; }
            set { s_dpi = value; }
        }

        public Color FillColor { get; set; } = Color.Black;
        public Color StrokeColor { get; set; } = Color.Empty;
        public float StrokeWidth { get; set; } = 1f;

        public abstract void Draw(Graphics g);
        public abstract void Resize(float fx, float fy);
        public virtual void Dispose() { }

        /// <summary>SVG length ("12", "12px", "24pt", "10mm", "1.5cm", "2in", "3pc", "1em") in pixels at the given dpi.</summary>
        public static float ParseSize(string value, float dpi)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            string s = value.Trim().ToLowerInvariant();
            string[] units = { "px", "pt", "pc", "mm", "cm", "in", "em" };
            string unit = "";
            foreach (string u in units)
                if (s.EndsWith(u)) { unit = u; s = s.Substring(0, s.Length - u.Length).Trim(); break; }
            float v = float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            switch (unit)
            {
                case "pt": return v * dpi / 72f;
                case "pc": return v * dpi / 6f;
                case "mm": return v * dpi / 25.4f;
                case "cm": return v * dpi / 2.54f;
                case "in": return v * dpi;
                case "em": return v * 16f;
                default: return v;
            }
        }

        internal static DrawObject FromSvg(SvgElement e)
        {
            DrawObject o;
            switch (e.ElementName)
            {
                case "rect":
                    o = new DrawRectangle(false, Len(e, "x", 0), Len(e, "y", 0), Len(e, "width", 0), Len(e, "height", 0));
                    break;
                case "ellipse":
                    o = Ellipse(Len(e, "cx", 0), Len(e, "cy", 0), Len(e, "rx", 0), Len(e, "ry", 0));
                    break;
                case "circle":
                    o = Ellipse(Len(e, "cx", 0), Len(e, "cy", 0), Len(e, "r", 0), Len(e, "r", 0));
                    break;
                case "line":
                    o = new DrawPath(new[] { new PointF(Len(e, "x1", 0), Len(e, "y1", 0)), new PointF(Len(e, "x2", 0), Len(e, "y2", 0)) }, false);
                    break;
                case "polyline":
                case "polygon":
                    o = new DrawPath(PathParser.Numbers(e.GetAttributeValue("points")), e.ElementName == "polygon");
                    break;
                case "path":
                    o = new DrawPath(e.GetAttributeValue("d") ?? "");
                    break;
                case "text":
                    o = DrawText.FromSvg(e);
                    break;
                default:
                    return null;
            }
            Style st = new Style(e);
            o.FillColor = st.Color("fill", e.ElementName == "line" || e.ElementName == "polyline" ? Color.Empty : Color.Black);
            o.StrokeColor = st.Color("stroke", Color.Empty);
            string sw = st.Get("stroke-width");
            o.StrokeWidth = sw == null ? 1f : ParseSize(sw, Dpi.X);
            if (e.ElementName == "line" || e.ElementName == "polyline") o.FillColor = Color.Empty;
            return o;
        }

        static DrawObject Ellipse(float cx, float cy, float rx, float ry)
        {
            return new DrawRectangle(true, cx - rx, cy - ry, 2 * rx, 2 * ry);
        }

        internal static float Len(SvgElement e, string name, float def)
        {
            string v = e.GetAttributeValue(name);
            if (string.IsNullOrEmpty(v)) return def;
            try { return ParseSize(v, name.StartsWith("y") || name == "height" || name == "cy" || name == "ry" ? Dpi.Y : Dpi.X); }
            catch (FormatException) { return def; }
        }

        protected Pen MakePen()
        {
            return StrokeColor.IsEmpty || StrokeWidth <= 0 ? null : new Pen(StrokeColor, StrokeWidth);
        }

        protected Brush MakeBrush()
        {
            return FillColor.IsEmpty ? null : new SolidBrush(FillColor);
        }
    }

    /// <summary>Presentation attributes and the style attribute of one element (style wins).</summary>
    internal class Style
    {
        readonly SvgElement _e;
        readonly Dictionary<string, string> _style = new Dictionary<string, string>();

        public Style(SvgElement e)
        {
            _e = e;
            string s = e.GetAttributeValue("style");
            if (s == null) return;
            foreach (string part in s.Split(';'))
            {
                int i = part.IndexOf(':');
                if (i > 0) _style[part.Substring(0, i).Trim()] = part.Substring(i + 1).Trim();
            }
        }

        public string Get(string name)
        {
            string v;
            if (_style.TryGetValue(name, out v)) return v;
            // inherited from enclosing groups
            for (SvgElement e = _e; e != null; e = e.getParent())
            {
                v = e.GetAttributeValue(name);
                if (v != null) return v;
                if (e != _e)
                {
                    Style ps = new Style(e);
                    if (ps._style.TryGetValue(name, out v)) return v;
                }
            }
            return null;
        }

        public Color Color(string name, Color def)
        {
            string v = Get(name);
            if (v == null) return def;
            v = v.Trim();
            if (v == "none" || v == "transparent") return System.Drawing.Color.Empty;
            try
            {
                Color c;
                if (v.StartsWith("rgb(", StringComparison.OrdinalIgnoreCase))
                {
                    string[] p = v.Substring(4).TrimEnd(')').Split(',');
                    c = System.Drawing.Color.FromArgb(Channel(p[0]), Channel(p[1]), Channel(p[2]));
                }
                else if (v.StartsWith("#") && v.Length == 4)
                    c = ColorTranslator.FromHtml("#" + v[1] + v[1] + v[2] + v[2] + v[3] + v[3]);
                else
                    c = ColorTranslator.FromHtml(v);
                string op = Get(name + "-opacity") ?? Get("opacity");
                float a;
                if (op != null && float.TryParse(op, NumberStyles.Float, CultureInfo.InvariantCulture, out a))
                    c = System.Drawing.Color.FromArgb((int)(Math.Max(0, Math.Min(1, a)) * 255), c);
                return c;
            }
            catch (Exception)
            {
                return def;
            }
        }

        static int Channel(string s)
        {
            s = s.Trim();
            if (s.EndsWith("%")) return (int)(float.Parse(s.TrimEnd('%'), CultureInfo.InvariantCulture) * 2.55f);
            return int.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
