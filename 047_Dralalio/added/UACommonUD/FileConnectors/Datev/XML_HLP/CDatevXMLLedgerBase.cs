// Own code that the tree lacks: the ledger part shared by the DATEV "Unternehmen online" XML
// exports in format 5.0 and 6.0 (CDatevXML50, CDatevXML60). Per document it writes one ledger XML
// with an entry per booking row: accountsPayableLedger for incoming invoices (Kreditor bookings),
// accountsReceivableLedger for Debitor bookings, cashLedger for documents of cash-book stacks. The
// two formats have the same members in their own schema classes (XML50.Ledger, XML60.Ledger), so
// the entries are filled by member name; a version class only names its three entry classes.
// The schema classes hold no root element for the file: the entries are written into a
// "LedgerImport" element of the ledger namespace.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.UnternehmenOnline;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public abstract class CDatevXMLLedgerBase : CDatevXMLExportBase
    {
        protected CDatevXMLLedgerBase(CMandantContextData mandantData, IExternFibu externFibu, string sExportDir, string sFilePattern, bool bMarkExported, CdatevXMLExportSettings settings)
            : base(mandantData, externFibu, sExportDir, sFilePattern, bMarkExported, settings)
        {
        }

        /// <summary>Entry class of an incoming invoice (Kreditor).</summary>
        protected abstract Type PayableLedgerType { get; }

        /// <summary>Entry class of an outgoing invoice (Debitor).</summary>
        protected abstract Type ReceivableLedgerType { get; }

        /// <summary>Entry class of a cash-book document.</summary>
        protected abstract Type CashLedgerType { get; }

        protected override IEnumerable<extension> WriteBookingData(CCapUDDocument doc, dSBewegungsDaten.SYS_BU_MAINRow[] rows, bool bCash, string sPackageDir, string sBaseName)
        {
            Type entryType = bCash ? CashLedgerType : IsDebitor(rows[0]) ? ReceivableLedgerType : PayableLedgerType;
            Array entries = Array.CreateInstance(entryType, rows.Length);
            for (int i = 0; i < rows.Length; i++)
                entries.SetValue(BuildEntry(entryType, rows[i], bCash), i);

            string sNamespace = entryType.GetCustomAttribute<XmlTypeAttribute>()?.Namespace;
            string sFile = sBaseName + ".xml";
            SerializeXml(entries, System.IO.Path.Combine(sPackageDir, sFile), new XmlRootAttribute("LedgerImport") { Namespace = sNamespace });
            return new extension[] { new Invoice { datafile = sFile } };
        }

        private object BuildEntry(Type entryType, dSBewegungsDaten.SYS_BU_MAINRow row, bool bCash)
        {
            object e = Activator.CreateInstance(entryType);
            DateTime dtBeleg = Date(row, "BELEGDATUM") ?? DateTime.Today;
            Set(e, "date", dtBeleg);
            Set(e, "amount", Amount(SignedGross(row)));
            Set(e, "currencyCode", Str(row, "WKZ") ?? "EUR");
            Set(e, "invoiceId", Str(row, "BELEGFELD1"));
            Set(e, "bookingText", Str(row, "BUTEXT"));
            Set(e, "costCategoryId", Str(row, "KOST1"));
            Set(e, "costCategoryId2", Str(row, "KOST2"));

            long nGKonto = Long(row, "GKONTO");
            if (nGKonto > 0 && nGKonto <= uint.MaxValue)
                Set(e, "accountNo", (uint)nGKonto);
            ushort bu;
            if (ushort.TryParse(Str(row, "SL_BU"), out bu))
                Set(e, "buCode", bu);
            double dRate = Dbl(row, "MWST");
            if (dRate != 0)
                Set(e, "tax", dRate.ToString("0.00", EnCulture));
            if (bCash)
                return e;

            // Invoice entries: business partner, dates and payment terms.
            long nKonto = Long(row, "KONTO");
            if (nKonto > 0 && nKonto <= uint.MaxValue)
                Set(e, "bpAccountNo", (uint)nKonto);
            CPersonenkonto pk = GetPersonenkonto(nKonto);
            string sPartner = pk?.Bezeichung ?? Str(row, "KONTO_BEZ_");
            Set(e, "supplierName", sPartner);
            Set(e, "customerName", sPartner);
            Set(e, "supplierCity", pk?.Kontakt?.Ort);
            Set(e, "customerCity", pk?.Kontakt?.Ort);
            Set(e, "vatId", Str(row, "UST_ID") ?? pk?.U_ST_ID);
            Set(e, "iban", pk?.IBAN);
            Set(e, "swiftCode", pk?.BIC1);
            Set(e, "orderId", Str(row, "AUFTR_NR_"));
            Set(e, "dueDate", Date(row, "FAELLIGKEIT"));
            Set(e, "deliveryDate", Date(row, "LEISTUNGSDATUM"));
            double dSkonto = Dbl(row, "SK_PERCENT");
            if (dSkonto > 0)
            {
                Set(e, "discountPercentage", (decimal)dSkonto);
                Set(e, "discountPaymentDate", Date(row, "SK_FRIST"));
            }
            return e;
        }

        /// <summary>
        /// Sets the member of the entry when its class has it and the value is given, and its
        /// "...Specified" flag where there is one.
        /// </summary>
        private static void Set(object entry, string sName, object value)
        {
            if (value == null)
                return;
            PropertyInfo p = entry.GetType().GetProperty(sName);
            if (p == null || !p.CanWrite)
                return;
            p.SetValue(entry, value);
            PropertyInfo pSpecified = entry.GetType().GetProperty(sName + "Specified");
            if (pSpecified != null && pSpecified.PropertyType == typeof(bool))
                pSpecified.SetValue(entry, true);
        }
    }
}
