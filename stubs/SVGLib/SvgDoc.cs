// Stand-in for SVGLib's SvgDoc/SvgElement/SvgRoot: an SVG string is parsed with System.Xml
// into a tree of elements linked child/next/parent, as the annotation code walks it.
using System;
using System.Collections.Generic;
using System.Xml;

namespace SVGLib
{
    public class SvgDoc
    {
        SvgRoot _root;

        /// <summary>Parses the SVG text; false if it is no well-formed XML with an svg root element.</summary>
        public bool LoadFromString(string svgString, bool ignoreDtd = true)
        {
            _root = null;
            if (string.IsNullOrEmpty(svgString)) return false;
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                XmlReaderSettings rs = new XmlReaderSettings { DtdProcessing = ignoreDtd ? DtdProcessing.Ignore : DtdProcessing.Parse, XmlResolver = null };
                using (XmlReader r = XmlReader.Create(new System.IO.StringReader(svgString.Trim()), rs))
                    xml.Load(r);
                XmlElement e = xml.DocumentElement;
                if (e == null || e.LocalName != "svg") return false;
                _root = new SvgRoot();
                _root.Fill(e);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        public SvgRoot GetSvgRoot()
        {
            return _root;
        }
    }

    public class SvgElement
    {
        readonly Dictionary<string, string> _attributes = new Dictionary<string, string>();
        SvgElement _parent, _child, _next, _previous;

        /// <summary>Local name of the element, e.g. "rect", "text", "g".</summary>
        public string ElementName { get; private set; }

        /// <summary>Text content of a text element (the concatenated text nodes).</summary>
        public string Value { get; set; }

        public IDictionary<string, string> Attributes => _attributes;

        public SvgElement getParent() { return _parent; }
        public SvgElement getChild() { return _child; }
        public SvgElement getNext() { return _next; }
        public SvgElement getPrevious() { return _previous; }

        /// <summary>Attribute by local name (namespace prefix ignored), or null.</summary>
        public string GetAttributeValue(string name)
        {
            string v;
            return _attributes.TryGetValue(name, out v) ? v : null;
        }

        internal void Fill(XmlElement e)
        {
            ElementName = e.LocalName;
            foreach (XmlAttribute a in e.Attributes)
            {
                if (a.Prefix == "xmlns" || a.Name == "xmlns") continue;
                _attributes[a.LocalName] = a.Value;
            }
            string text = "";
            SvgElement last = null;
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n.NodeType == XmlNodeType.Text || n.NodeType == XmlNodeType.CDATA) { text += n.Value; continue; }
                XmlElement ce = n as XmlElement;
                if (ce == null) continue;
                SvgElement c = new SvgElement();
                c.Fill(ce);
                c._parent = this;
                if (last == null) _child = c; else { last._next = c; c._previous = last; }
                last = c;
            }
            Value = text;
        }
    }

    public class SvgRoot : SvgElement
    {
        public string Width => GetAttributeValue("width");
        public string Height => GetAttributeValue("height");
        public string ViewBox => GetAttributeValue("viewBox");
    }
}
