// Missing own types: Dralalio.UACommon.ZUGPFeRDIndex and ZUGPFeRDIndexInfo, written from
// their callers (CapIndexCollection, CStack, CCapUDDocument, Mandant, the XRechnung extractors, the
// viewers in 007/008/029/037 and the web services in 040/041).
// ZUGPFeRDIndex is the extended document index that keeps the e-invoice XML (ZUGFeRD/Factur-X or
// XRechnung) of a document, like the other IExtendedDocIndex classes: one row per document in
// SYS_ZUGFERD_XMLS while the document is in capture, copied to SYS_ZUGFERD_XMLS_ARC when it is
// archived (table names from the schema update steps of L1; columns HEFT_ID, ID, XMLFILENAME,
// DATA, the names Archive reads). Its static helpers are shared by the XRechnung extractors: date parsing, the account
// lookup by supplier name, the target folder by client, taking over an account's booking proposal
// and the booking text. ExtractData reads the core booking data of a UN/CEFACT cross-industry
// invoice (ZUGFeRD 1: CrossIndustryDocument, ZUGFeRD 2/Factur-X: CrossIndustryInvoice) into the
// booking, split and document index.
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dralalio.Common;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement;
using UAManagement.Context;
using UAManagement.Fibu;
using UAManagement.Helpers;

namespace Dralalio.UACommon
{
    /// <summary>The stored e-invoice XML of one document.</summary>
    public class ZUGPFeRDIndexInfo
    {
        /// <summary>Own ID of the XML (32 hex digits); the document index field ZUGFERDXML refers to it.</summary>
        public string ID { get; set; }
        public string XMLFilename { get; set; }
        public string XMLData { get; set; }
    }

    public class ZUGPFeRDIndex : IExtendedDocIndex, IArchiveTransfer, IInfoData<ZUGPFeRDIndexInfo>
    {
        private const string TABLE = "SYS_ZUGFERD_XMLS";
        private const string TABLE_ARC = "SYS_ZUGFERD_XMLS_ARC";

        private ZUGPFeRDIndexInfo _Data = null;

        public ZUGPFeRDIndex(CBaseSystemContext baseSystemContext, string docUID)
            : base(baseSystemContext, docUID)
        {
        }

        /// <summary>ID of the stored XML, null when there is none.</summary>
        public string ID
        {
            get { return _Data == null ? null : _Data.ID; }
        }

        public ZUGPFeRDIndexInfo GetInfoData()
        {
            return _Data;
        }

        public void SetInfoData(ZUGPFeRDIndexInfo infoData)
        {
            _Data = infoData;
        }

        #region IExtendedDocIndex

        /// <summary>True also when the document has no XML; then GetInfoData returns null.</summary>
        public override bool Load(OdbcConnection conn)
        {
            _Data = null;
            if (!CDbFunctions.OpenDatabaseConnectionIfClosed(conn))
                return false;
            _Data = ReadRow(TABLE, DocUID, conn);
            _IsLoaded = _Data != null;
            return true;
        }

        /// <summary>Replaces the row of this document by the current data; without data nothing is written.</summary>
        public override bool Save(OdbcConnection conn)
        {
            return SaveAs(conn, DocUID);
        }

        public override bool SaveAs(OdbcConnection conn, string sDocUID)
        {
            if (_Data == null)
                return true;
            try
            {
                CDbFunctions.OpenDatabaseConnectionIfClosed(conn);
                DeleteRow(TABLE, sDocUID, conn);
                return InsertRow(TABLE, sDocUID, _Data, conn);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool Delete(OdbcConnection conn)
        {
            try
            {
                CDbFunctions.OpenDatabaseConnectionIfClosed(conn);
                DeleteRow(TABLE, DocUID, conn);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Copies the row of this document to sNewUID; no row counts as success.</summary>
        public override bool DB_CopyTo(OdbcConnection conn, string sNewUID)
        {
            try
            {
                CDbFunctions.OpenDatabaseConnectionIfClosed(conn);
                ZUGPFeRDIndexInfo info = ReadRow(TABLE, DocUID, conn);
                if (info == null)
                    return true;
                DeleteRow(TABLE, sNewUID, conn);
                return InsertRow(TABLE, sNewUID, info, conn);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region IArchiveTransfer

        /// <summary>
        /// Loads the XML of an archived document. True also when there is none; IsLoaded tells.
        /// </summary>
        public bool TransferFromArchive(string archiveDocUID)
        {
            using (OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                _Data = ReadRow(TABLE_ARC, archiveDocUID, con);
                _IsLoaded = _Data != null;
                return true;
            }
        }

        /// <summary>Writes the current XML under the archive ID; without data there is nothing to do.</summary>
        public bool TransferToArchive(string archiveDocUID)
        {
            if (_Data == null)
                return true;
            using (OdbcConnection con = new OdbcConnection(_BaseSystemContext.ConContext.ConnStrUD))
            {
                con.Open();
                DeleteRow(TABLE_ARC, archiveDocUID, con);
                return InsertRow(TABLE_ARC, archiveDocUID, _Data, con);
            }
        }

        #endregion

        #region table access

        private static ZUGPFeRDIndexInfo ReadRow(string table, string heftId, OdbcConnection con)
        {
            using (OdbcCommand cmd = new OdbcCommand("select ID, XMLFILENAME, DATA from " + table + " where HEFT_ID=?", con))
            {
                cmd.Parameters.AddWithValue("", heftId);
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    if (!dr.Read())
                        return null;
                    return new ZUGPFeRDIndexInfo
                    {
                        ID = dr["ID"].ToString(),
                        XMLFilename = dr["XMLFILENAME"].ToString(),
                        XMLData = dr["DATA"].ToString()
                    };
                }
            }
        }

        private static void DeleteRow(string table, string heftId, OdbcConnection con)
        {
            using (OdbcCommand cmd = new OdbcCommand("delete from " + table + " where HEFT_ID=?", con))
            {
                cmd.Parameters.AddWithValue("", heftId);
                cmd.ExecuteNonQuery();
            }
        }

        private static bool InsertRow(string table, string heftId, ZUGPFeRDIndexInfo info, OdbcConnection con)
        {
            using (OdbcCommand cmd = new OdbcCommand("insert into " + table + " (HEFT_ID, ID, XMLFILENAME, DATA) values (?,?,?,?)", con))
            {
                cmd.Parameters.AddWithValue("", heftId);
                cmd.Parameters.AddWithValue("", info.ID ?? "");
                cmd.Parameters.AddWithValue("", info.XMLFilename ?? "");
                cmd.Parameters.AddWithValue("", info.XMLData ?? "");
                return cmd.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Deletes the stored XMLs of all documents in capture of a client (documents belong to a
        /// client through their folder and stack). Archived XMLs stay.
        /// </summary>
        public static BoolResult DeleteByMandant(int nMandNr, int nKanzlei, FIBU fibu, OdbcConnection con)
        {
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            try
            {
                using (OdbcCommand cmd = new OdbcCommand(
                    "delete from " + TABLE + " where HEFT_ID in (select SYS_DMS_HEFT.ID from SYS_DMS_HEFT"
                    + " inner join SYS_MAPPEN on SYS_MAPPEN.ID=SYS_DMS_HEFT.MAPPEN_ID"
                    + " inner join SYS_STAPEL on SYS_STAPEL.ID=SYS_MAPPEN.STAPEL_ID"
                    + " where SYS_STAPEL.MANDNR=? and SYS_STAPEL.KANZLEI=?)", con))
                {
                    cmd.Parameters.AddWithValue("", nMandNr);
                    cmd.Parameters.AddWithValue("", nKanzlei);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "Fehler beim Löschen der mandantenbezogenen ZUGFeRD-Daten.\nDetails: " + ex.ToString());
            }
            return new BoolResult(true, (string)null);
        }

        #endregion

        #region static helpers of the extractors

        private static readonly string[] _DateFormats = { "yyyyMMdd", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyyMMddHHmm", "dd.MM.yyyy" };

        /// <summary>
        /// Reads a date of format code 102 (yyyyMMdd, e.g. "20240131"); ISO dates (2024-01-31), as
        /// the XRechnung model holds them, are read as well. An empty or unreadable value gives
        /// DateTime.MinValue.
        /// </summary>
        public static DateTime GetDate102(string sValue)
        {
            DateTime dt;
            if (!string.IsNullOrWhiteSpace(sValue)
                && DateTime.TryParseExact(sValue.Trim(), _DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                return dt;
            return DateTime.MinValue;
        }

        /// <summary>The payment due date of an invoice, in the same formats as GetDate102.</summary>
        public static DateTime GetPaymentDueDate(string sValue)
        {
            return GetDate102(sValue);
        }

        /// <summary>
        /// Looks for the creditor account (SA 2, as the extractors use it) of the client whose description is the supplier
        /// name (case and outer blanks ignored). Returns its number, -1 when there is none or more
        /// than one.
        /// </summary>
        public static long PruefeKonto(int nMandNr, int nKanzlei, int nBetriebNr, string sLieferantName, OdbcConnection con)
        {
            if (string.IsNullOrWhiteSpace(sLieferantName))
                return -1;
            CDbFunctions.OpenDatabaseConnectionIfClosed(con);
            List<long> found = new List<long>();
            using (OdbcCommand cmd = new OdbcCommand(
                "select NR from LIEFERANTEN where MANDNR=? and KANZLEI=? and BETRIEBNR=? and SA=2 and UPPER(TRIM(BEZEICHNUNG))=?", con))
            {
                cmd.Parameters.AddWithValue("", nMandNr);
                cmd.Parameters.AddWithValue("", nKanzlei);
                cmd.Parameters.AddWithValue("", nBetriebNr);
                cmd.Parameters.AddWithValue("", sLieferantName.Trim().ToUpper());
                using (OdbcDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                        found.Add(Convert.ToInt64(dr["NR"]));
                }
            }
            return found.Distinct().Count() == 1 ? found[0] : -1;
        }

        /// <summary>
        /// Files the document in the invoice folder of the client: incoming invoices for a creditor
        /// (nSA 2), outgoing for a debitor (nSA 1). Fibus without such a folder leave SYS_ARO as is.
        /// </summary>
        public static void SetAroByMandant(int nMandNr, int nKanzlei, int nFibu, SysDocIndex sysDocIndex, int nSA)
        {
            string sAro = CMandantContextData.GetZielAroString(nMandNr, nKanzlei, (FIBU)nFibu, nSA == 1 ? 1 : 2);
            if (!string.IsNullOrEmpty(sAro))
                sysDocIndex.SetIndexField("SYS_ARO", sAro);
        }

        /// <summary>
        /// Takes over the booking proposal of the account (counter account, tax key, cost centres,
        /// booking text) into the booking and the document index; fields without a proposal value
        /// stay as they are.
        /// </summary>
        public static void KontierungsVorschlagswerteUebernehmen(CBaseSystemContext baseSystemContext, SysBuMainIndex sysBuMainIndex, SysDocIndex sysDocIndex, PersonenKontoInfo personenKonto)
        {
            Sys_Konten_VorschlagInfo vorschlag = personenKonto == null ? null : personenKonto.KontenVorschlag;
            if (vorschlag == null || vorschlag.IsEmpty())
                return;

            if (vorschlag.KONTO > 0)
            {
                sysBuMainIndex.Data.GKONTO = vorschlag.KONTO;
                sysDocIndex.SetIndexField("Gegenkonto", vorschlag.KONTO.ToString());
            }
            if (vorschlag.BU > 0)
            {
                sysBuMainIndex.Data.SL_BU = vorschlag.BU.ToString();
                sysDocIndex.SetIndexField("BU", vorschlag.BU.ToString());
            }
            if (!string.IsNullOrEmpty(vorschlag.KOST1))
            {
                sysBuMainIndex.Data.KOST1 = vorschlag.KOST1;
                sysDocIndex.SetIndexField("Kost 1", vorschlag.KOST1);
            }
            if (!string.IsNullOrEmpty(vorschlag.KOST2))
            {
                sysBuMainIndex.Data.KOST2 = vorschlag.KOST2;
                sysDocIndex.SetIndexField("Kost 2", vorschlag.KOST2);
            }
            if (!string.IsNullOrEmpty(vorschlag.TEXT))
                sysBuMainIndex.Data.BUTEXT = vorschlag.TEXT;
            if (vorschlag.UKNR > 0)
                sysBuMainIndex.Data.UKNR = vorschlag.UKNR;
        }

        /// <summary>
        /// Sets the booking text when none is set yet: the account description when an account was
        /// found, else the supplier name as written on the invoice.
        /// </summary>
        public static void SetBuText(SysBuMainIndex sysBuMainIndex, SysDocIndex sysDocIndex, string sLieferantName, PersonenKontoInfo personenKonto,
            int nMandNr, int nKanzlei, int nBetriebNr, int nFibu, OdbcConnection con)
        {
            if (!string.IsNullOrEmpty(sysBuMainIndex.Data.BUTEXT))
                return;
            string sText = personenKonto != null && !string.IsNullOrWhiteSpace(personenKonto.BEZEICHNUNG)
                ? personenKonto.BEZEICHNUNG
                : sLieferantName;
            if (string.IsNullOrWhiteSpace(sText))
                return;
            sysBuMainIndex.Data.BUTEXT = sText.Trim();
            if (personenKonto != null)
                sysDocIndex.SetIndexField("Konto Bez.", personenKonto.BEZEICHNUNG ?? "");
        }

        #endregion

        #region ExtractData

        /// <summary>
        /// Reads the booking data from the stored cross-industry invoice XML: invoice number and
        /// date, currency, gross amount (negative for an incoming invoice, positive for a credit
        /// note), due date, the supplier's VAT ID and account, the target folder and, with
        /// bSplitSupport, one split per VAT rate (net, tax, gross). Result false with an error when
        /// there is no XML or it cannot be read.
        /// </summary>
        public BoolResult ExtractData(int nMandNr, int nKanzlei, int nBetriebNr, out SysBuMainIndex sysBuMainData, out UDDocSplitCollection splitData,
            out SysDocIndex sysDocData, OdbcConnection conn, bool bSplitSupport)
        {
            sysBuMainData = new SysBuMainIndex(_BaseSystemContext, DocUID);
            splitData = new UDDocSplitCollection(_BaseSystemContext, DocUID);
            sysDocData = new SysDocIndex(_BaseSystemContext, DocUID);

            if (_Data == null || string.IsNullOrWhiteSpace(_Data.XMLData))
                return new BoolResult(false, "ZUGFeRD: keine XML-Daten vorhanden.");

            XDocument xdoc;
            try
            {
                xdoc = XDocument.Parse(_Data.XMLData);
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "ZUGFeRD: die XML-Daten können nicht gelesen werden. " + ex.Message);
            }

            try
            {
                CDbFunctions.OpenDatabaseConnectionIfClosed(conn);
                XElement root = xdoc.Root;
                XElement header = First(root, "ExchangedDocument") ?? First(root, "HeaderExchangedDocument");
                XElement seller = First(root, "SellerTradeParty");
                XElement settlement = First(root, "ApplicableHeaderTradeSettlement") ?? First(root, "ApplicableSupplyChainTradeSettlement");

                sysDocData.SetIndexField("ZUGFERDXML", _Data.ID ?? "");

                string sTypeCode = Value(First(header, "TypeCode"));
                bool bGutschrift = sTypeCode == "381" || sTypeCode == "389";
                // Incoming invoices are booked negative (credit side), credit notes positive.
                int nShToggle = bGutschrift ? 1 : -1;

                string sBelegNr = Value(First(header, "ID"));
                if (!string.IsNullOrEmpty(sBelegNr))
                {
                    sysBuMainData.Data.BELEGFELD1 = sBelegNr;
                    sysDocData.SetIndexField("Belegfeld 1", sBelegNr);
                }

                DateTime dtBeleg = GetDate102(Value(First(First(header, "IssueDateTime"), "DateTimeString")));
                if (dtBeleg != DateTime.MinValue)
                {
                    sysBuMainData.Data.BELEGDATUM = dtBeleg;
                    sysDocData.SetIndexField("Datum", dtBeleg.ToString("yyyy-MM-dd"));
                }

                string sWkz = Value(First(settlement, "InvoiceCurrencyCode"));
                if (!string.IsNullOrEmpty(sWkz))
                {
                    sysBuMainData.Data.WKZ = sWkz;
                    sysDocData.SetIndexField("Währung", sWkz);
                }

                double dBrutto = Amount(First(settlement, "GrandTotalAmount"));
                sysBuMainData.Data.BRUTTO = dBrutto * nShToggle;
                string sUmsatzField = _BaseSystemContext.ConContext.Fibu == FIBU.ERP ? "Brutto" : "Umsatz";
                sysDocData.SetIndexField(sUmsatzField, sysBuMainData.Data.BRUTTO.ToString("F"));
                sysBuMainData.Data.NETTO = Amount(First(settlement, "TaxBasisTotalAmount")) * nShToggle;

                DateTime dtFaellig = GetPaymentDueDate(Value(First(First(settlement, "DueDateDateTime"), "DateTimeString")));
                if (dtFaellig != DateTime.MinValue)
                {
                    sysBuMainData.Data.FAELLIGKEIT = dtFaellig;
                    sysDocData.SetIndexField("Fälligkeit", dtFaellig.ToString("yyyy-MM-dd"));
                }

                string sVatId = Descendants(seller, "SpecifiedTaxRegistration")
                    .Select(t => First(t, "ID"))
                    .Where(id => id != null && (string)id.Attribute("schemeID") == "VA")
                    .Select(id => id.Value.Trim())
                    .FirstOrDefault();
                if (!string.IsNullOrEmpty(sVatId))
                {
                    sysBuMainData.Data.UST_ID = sVatId;
                    sysDocData.SetIndexField("U.St.Id", sVatId);
                }

                int nFibu = (int)_BaseSystemContext.ConContext.Fibu;
                string sLieferantName = Value(First(seller, "Name"));
                long nKonto = PruefeKonto(nMandNr, nKanzlei, nBetriebNr, sLieferantName, conn);
                PersonenKontoInfo personenKonto = null;
                if (nKonto != -1)
                {
                    personenKonto = PersonenKonto.GetById(nMandNr, nKanzlei, nFibu, nBetriebNr, nKonto, 2, conn, true);
                    if (personenKonto != null && personenKonto.Error == null)
                    {
                        sysBuMainData.Data.KONTO = nKonto;
                        sysDocData.SetIndexField("Konto", nKonto.ToString());
                        KontierungsVorschlagswerteUebernehmen(_BaseSystemContext, sysBuMainData, sysDocData, personenKonto);
                    }
                    else
                        personenKonto = null;
                }
                SetAroByMandant(nMandNr, nKanzlei, nFibu, sysDocData, 2);
                SetBuText(sysBuMainData, sysDocData, sLieferantName, personenKonto, nMandNr, nKanzlei, nBetriebNr, nFibu, conn);
                sysDocData.SetIndexField("HEFTNAME", personenKonto != null && !string.IsNullOrWhiteSpace(personenKonto.BEZEICHNUNG)
                    ? personenKonto.BEZEICHNUNG.Trim() : "Beleg");

                if (bSplitSupport)
                {
                    int nSplit = 0;
                    foreach (XElement tax in Children(settlement, "ApplicableTradeTax"))
                    {
                        double dNetto = Amount(First(tax, "BasisAmount"));
                        double dSteuer = Amount(First(tax, "CalculatedAmount"));
                        XElement rate = First(tax, "RateApplicablePercent") ?? First(tax, "ApplicablePercent");
                        nSplit++;
                        splitData.AddRow(new SplitInfo
                        {
                            ID = DocUID + nSplit.ToString(),
                            HEFT_ID = DocUID,
                            SPLITNR = nSplit,
                            POS = nSplit,
                            NETTO = dNetto * nShToggle,
                            MWST = Amount(rate),
                            BRUTTO = (dNetto + dSteuer) * nShToggle,
                            GKONTO = sysBuMainData.Data.GKONTO,
                            SL_BU = sysBuMainData.Data.SL_BU,
                            KOST1 = sysBuMainData.Data.KOST1,
                            KOST2 = sysBuMainData.Data.KOST2,
                            BUTEXT = sysBuMainData.Data.BUTEXT
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                return new BoolResult(false, "ZUGFeRD: Fehler beim Auslesen der Rechnungsdaten. " + ex.Message);
            }
            return new BoolResult(true, (string)null);
        }

        private static IEnumerable<XElement> Descendants(XElement parent, string localName)
        {
            return parent == null ? Enumerable.Empty<XElement>() : parent.Descendants().Where(e => e.Name.LocalName == localName);
        }

        private static IEnumerable<XElement> Children(XElement parent, string localName)
        {
            return parent == null ? Enumerable.Empty<XElement>() : parent.Elements().Where(e => e.Name.LocalName == localName);
        }

        private static XElement First(XElement parent, string localName)
        {
            return Descendants(parent, localName).FirstOrDefault();
        }

        private static string Value(XElement element)
        {
            return element == null ? "" : element.Value.Trim();
        }

        private static double Amount(XElement element)
        {
            double d;
            return element != null && double.TryParse(element.Value.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        #endregion
    }
}
