// Own code missing from the source: filling the placeholders of an SVG stamp (used by
// ExtCustomStempProvider for the document's index values and for its error stamp). Written from
// that caller and its ERROR_SVG template: an element marked tordalio:index="NAME"
// (xmlns:tordalio="http://tordalio.com") gets the value of NAME as its text.
using System.Collections.Generic;
using System.Xml;

namespace Dralalio.UAAnnotations
{
    public static class SvgHelper
    {
        private const string TordalioNamespace = "http://tordalio.com";

        /// <summary>Returns the SVG with the text of every element whose tordalio:index names a
        /// key of values replaced by that value; elements with other names stay as they are.
        /// Throws XmlException for content that is no XML.</summary>
        public static string BuildSvgWithFilledPlaceholders(string svgContent, Dictionary<string, string> values)
        {
            if (string.IsNullOrEmpty(svgContent) || values == null || values.Count == 0)
                return svgContent;

            XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(svgContent);
            foreach (XmlElement el in doc.GetElementsByTagName("*"))
            {
                foreach (XmlAttribute attr in el.Attributes)
                {
                    if (attr.LocalName != "index" || (attr.NamespaceURI != TordalioNamespace && attr.Prefix != "tordalio"))
                        continue;
                    string value;
                    if (values.TryGetValue(attr.Value, out value))
                        el.InnerText = value ?? "";
                    break;
                }
            }
            return doc.OuterXml;
        }
    }
}
