// Added for the build: the CHelpers members for e-invoices and new documents that callers in 031,
// 037 and 047 use. GetXInvoiceType tells an e-invoice XML by its root element: UBL Invoice or
// CreditNote, UN/CEFACT CrossIndustryInvoice (an XRechnung when its guideline id names xrechnung,
// otherwise ZUGFeRD/Factur-X) and the ZUGFeRD 1 CrossIndustryDocument. BuildDocCaption names a
// new document the way CStack names split documents ("Beleg" in the accounting modules, else
// "Dokument"), numbered.
using System;
using System.IO;
using System.Xml;

namespace common_cs
{
    public partial class CHelpers
    {
        public enum XRECHNUNG_TYPE
        {
            UNKNOWN = 0,
            XRECHNUNG_UBL = 1,
            XRECHNUNG_CROSS_INDUSTRY = 2,
            ZUGFERD_FACTUR_CROSS_INDUSTRY = 3
        }

        /// <summary>The e-invoice type of the XML file; UNKNOWN for any other or unreadable file.</summary>
        public static XRECHNUNG_TYPE GetXInvoiceType(string sXmlFile)
        {
            if (string.IsNullOrEmpty(sXmlFile) || !File.Exists(sXmlFile))
                return XRECHNUNG_TYPE.UNKNOWN;
            try
            {
                XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null, IgnoreComments = true };
                using (XmlReader reader = XmlReader.Create(sXmlFile, settings))
                {
                    if (reader.MoveToContent() != XmlNodeType.Element)
                        return XRECHNUNG_TYPE.UNKNOWN;
                    string sRoot = reader.LocalName;
                    string sNs = reader.NamespaceURI ?? string.Empty;
                    if ((sRoot == "Invoice" || sRoot == "CreditNote") && sNs.StartsWith("urn:oasis:names:specification:ubl:schema:xsd:", StringComparison.Ordinal))
                        return XRECHNUNG_TYPE.XRECHNUNG_UBL;
                    if (sRoot == "CrossIndustryDocument")
                        return XRECHNUNG_TYPE.ZUGFERD_FACTUR_CROSS_INDUSTRY;
                    if (sRoot != "CrossIndustryInvoice")
                        return XRECHNUNG_TYPE.UNKNOWN;
                    // The guideline id (ExchangedDocumentContext) names the profile.
                    bool bInGuideline = false;
                    while (reader.Read())
                    {
                        if (reader.NodeType != XmlNodeType.Element)
                            continue;
                        if (reader.LocalName == "GuidelineSpecifiedDocumentContextParameter")
                            bInGuideline = true;
                        else if (bInGuideline && reader.LocalName == "ID")
                        {
                            string sId = reader.ReadElementContentAsString();
                            if (sId.IndexOf("xrechnung", StringComparison.OrdinalIgnoreCase) >= 0)
                                return XRECHNUNG_TYPE.XRECHNUNG_CROSS_INDUSTRY;
                            break;
                        }
                    }
                    return XRECHNUNG_TYPE.ZUGFERD_FACTUR_CROSS_INDUSTRY;
                }
            }
            catch (XmlException)
            {
                return XRECHNUNG_TYPE.UNKNOWN;
            }
            catch (IOException)
            {
                return XRECHNUNG_TYPE.UNKNOWN;
            }
        }

        /// <summary>True when the file is an e-invoice XML (any type GetXInvoiceType knows).</summary>
        public static bool bIsXRechnung(string sFile)
        {
            return GetXInvoiceType(sFile) != XRECHNUNG_TYPE.UNKNOWN;
        }

        /// <summary>Caption of a new document: "Beleg n" in the accounting modules, otherwise "Dokument n".</summary>
        public static string BuildDocCaption(UniarchModul modul, int nNumber)
        {
            bool bBeleg = modul == UniarchModul.UD || modul == UniarchModul.UDCAP || modul == UniarchModul.BelegCap
                || modul == UniarchModul.BELEG || modul == UniarchModul.Finance || modul == UniarchModul.ACCOUNTING;
            return string.Format("{0} {1}", bBeleg ? "Beleg" : "Dokument", nNumber);
        }
    }
}
