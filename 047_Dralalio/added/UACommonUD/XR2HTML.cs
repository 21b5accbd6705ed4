// XR2HTML (namespace Dralalio.UACommonUD.XMLConverter): the XRechnung converter the code calls but does
// not declare; written from its callers (XRechnungIdxExtractorBase, ChromiumPrintItem).
// An e-invoice (UN/CEFACT CII or UBL Invoice/CreditNote) is "normalised" into the XRechnung semantic
// model (the xr "invoice" XML that the extractor deserialises) by the style sheets of the XR folder of
// the sync directory (cii-xr.xsl, ubl-invoice-xr.xsl, ubl-creditnote-xr.xsl), and the semantic model is
// turned into HTML by xrechnung-html.xsl there. The transforms run with .NET's XslCompiledTransform,
// which handles XSLT 1.0 only: style sheets that need an XSLT 2.0 processor fail to load, and the
// methods then report failure (empty result / Result false) as for any other conversion error.
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using UAManagement;

namespace Dralalio.UACommonUD.XMLConverter
{
    public static class XR2HTML
    {
        public const string CII_XSL = "cii-xr.xsl";
        public const string UBL_INVOICE_XSL = "ubl-invoice-xr.xsl";
        public const string UBL_CREDITNOTE_XSL = "ubl-creditnote-xr.xsl";
        public const string HTML_XSL = "xrechnung-html.xsl";

        /// <summary>Normalises the e-invoice into a new temporary file; its path, or "" on failure.</summary>
        public static string Normiere(string sXmlFile, string sXslDir)
        {
            return Normiere(sXmlFile, sXslDir, null);
        }

        /// <summary>
        /// Normalises the e-invoice sXmlFile into sTargetFile (a new temporary file when null) with the
        /// style sheet in sXslDir that fits its root element. Returns the target path, or "" on failure.
        /// </summary>
        public static string Normiere(string sXmlFile, string sXslDir, string sTargetFile)
        {
            try
            {
                string sXsl = GetNormXsl(sXmlFile);
                if (sXsl == null)
                    return "";
                string sTarget = string.IsNullOrEmpty(sTargetFile) ? NewTempFile(".xml") : sTargetFile;
                TransformFile(sXmlFile, Path.Combine(sXslDir, sXsl), sTarget);
                return sTarget;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// The e-invoice as HTML (normalised first unless it already is the semantic model) in
        /// sTargetFile, or a new temporary .html file when null. Returns its path, or "" on failure.
        /// </summary>
        public static string Transform(string sXmlFile, string sXslDir, string sTargetFile)
        {
            string sNormed = null;
            try
            {
                string sSource = sXmlFile;
                if (GetNormXsl(sXmlFile) != null)
                {
                    sNormed = Normiere(sXmlFile, sXslDir, null);
                    if (string.IsNullOrEmpty(sNormed))
                        return "";
                    sSource = sNormed;
                }
                string sTarget = string.IsNullOrEmpty(sTargetFile) ? NewTempFile(".html") : sTargetFile;
                TransformFile(sSource, Path.Combine(sXslDir, HTML_XSL), sTarget);
                return sTarget;
            }
            catch (Exception)
            {
                return "";
            }
            finally
            {
                if (!string.IsNullOrEmpty(sNormed) && File.Exists(sNormed))
                {
                    try { File.Delete(sNormed); } catch (Exception) { }
                }
            }
        }

        /// <summary>Whether the normalised invoice (XML text) can be turned into HTML with the style sheet.</summary>
        public static BoolResult CanTransform2HtmlFromString(string sNormedXml, string sHtmlXsl)
        {
            try
            {
                XslCompiledTransform xslt = LoadXsl(sHtmlXsl);
                using (StringReader sr = new StringReader(sNormedXml ?? ""))
                using (XmlReader reader = XmlReader.Create(sr, ReaderSettings()))
                using (StringWriter sw = new StringWriter())
                {
                    xslt.Transform(reader, null, sw);
                    if (sw.GetStringBuilder().Length == 0)
                        return new BoolResult(false, "Die Transformation der E-Rechnung nach HTML lieferte kein Ergebnis.");
                }
                return new BoolResult(true, "");
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Die E-Rechnung kann nicht nach HTML transformiert werden: " + ex.Message);
            }
        }

        /// <summary>The normalising style sheet for the root element of the file, null when none fits.</summary>
        private static string GetNormXsl(string sXmlFile)
        {
            using (XmlReader reader = XmlReader.Create(sXmlFile, ReaderSettings()))
            {
                reader.MoveToContent();
                switch (reader.LocalName)
                {
                    case "CrossIndustryInvoice":
                        return CII_XSL;
                    case "Invoice":
                        return UBL_INVOICE_XSL;
                    case "CreditNote":
                        return UBL_CREDITNOTE_XSL;
                    default:
                        return null;
                }
            }
        }

        private static void TransformFile(string sSource, string sXsl, string sTarget)
        {
            XslCompiledTransform xslt = LoadXsl(sXsl);
            using (XmlReader reader = XmlReader.Create(sSource, ReaderSettings()))
            using (FileStream fs = File.Create(sTarget))
            {
                xslt.Transform(reader, null, fs);
            }
        }

        private static XslCompiledTransform LoadXsl(string sXsl)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(sXsl, new XsltSettings(true, false), new XmlUrlResolver());
            return xslt;
        }

        private static XmlReaderSettings ReaderSettings()
        {
            return new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
        }

        private static string NewTempFile(string sExtension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + sExtension);
        }
    }
}
