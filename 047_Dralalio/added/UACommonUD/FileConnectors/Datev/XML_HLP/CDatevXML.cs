// Own code that the tree lacks: the DATEV "Unternehmen online" XML export in format 4
// (DATEV_UO_Version 4), written from its callers (SystemJobExecuteActions, UAThmbCtrl of 037) and the
// schema classes in FileConnectors/UnternehmenOnline. The walk and the package are
// CDatevXMLExportBase's; this class writes per document one invoice XML (UnternehmenOnline.invoice,
// namespace .../invoice/v01): invoice data, the supplier or customer, one item per booking row with
// its account assignment, the totals per tax rate and the due date. The document entry in
// document.xml gets an Invoice extension pointing at that file besides the File extensions of the
// document files.
using System;
using System.Collections.Generic;
using System.Linq;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.FileConnectors.Datev.XML;
using Dralalio.UACommonUD.FileConnectors.UnternehmenOnline;
using Dralalio.UACommonUD.Konten;

namespace Dralalio.UACommonUD.FileConnectors.Datev.XML_HLP
{
    public class CDatevXML : CDatevXMLExportBase
    {
        public CDatevXML(CMandantContextData mandantData, IExternFibu externFibu, string sExportDir, string sFilePattern, bool bMarkExported, CdatevXMLExportSettings settings)
            : base(mandantData, externFibu, sExportDir, sFilePattern, bMarkExported, settings)
        {
        }

        protected override string ArchiveVersion { get { return "4.0"; } }

        protected override IEnumerable<extension> WriteBookingData(CCapUDDocument doc, dSBewegungsDaten.SYS_BU_MAINRow[] rows, bool bCash, string sPackageDir, string sBaseName)
        {
            dSBewegungsDaten.SYS_BU_MAINRow first = rows[0];
            bool bDebitor = IsDebitor(first);
            string sCurrency = Str(first, "WKZ") ?? "EUR";
            DateTime dtInvoice = Date(first, "BELEGDATUM") ?? DateTime.Today;

            invoice inv = new invoice
            {
                invoice_info = new invoice_info
                {
                    invoice_date = dtInvoice,
                    delivery_date = Date(first, "LEISTUNGSDATUM") ?? dtInvoice,
                    invoice_id = Str(first, "BELEGFELD1"),
                    invoice_type = bDebitor ? "Rechnungsausgang" : "Rechnungseingang"
                }
            };

            // The business partner: the supplier issues an incoming invoice, the customer receives
            // an outgoing one.
            long nKonto = Long(first, "KONTO");
            invoice_participant partner = bDebitor ? new invoice_participant() : new invoice_issuer();
            CPersonenkonto pk = GetPersonenkonto(nKonto);
            partner.address = new address
            {
                name = pk?.Bezeichung ?? Str(first, "KONTO_BEZ_"),
                street = pk?.Kontakt?.Strasse,
                zip = pk?.Kontakt?.PLZ_AN,
                city = pk?.Kontakt?.Ort,
                country = pk?.Kontakt?.Land
            };
            partner.vat_id = Str(first, "UST_ID") ?? pk?.U_ST_ID;
            if (pk != null && !string.IsNullOrEmpty(pk.IBAN))
                partner.account = new[] { new account { iban = pk.IBAN, swiftcode = pk.BIC1 } };
            if (bDebitor)
            {
                inv.invoice_recipient = partner;
            }
            else
            {
                if (nKonto > 0 && nKonto <= uint.MaxValue)
                    ((invoice_issuer)partner).booking_info_bp = new booking_info_bp { bp_account_no = (uint)nKonto };
                inv.invoice_party = (invoice_issuer)partner;
            }

            List<invoice_item_list> items = new List<invoice_item_list>();
            List<tax_line> taxLines = new List<tax_line>();
            double dNetSum = 0, dGrossSum = 0;
            foreach (dSBewegungsDaten.SYS_BU_MAINRow row in rows)
            {
                double dGross = SignedGross(row);
                double dRate = Dbl(row, "MWST");
                double dNet = dRate != 0 ? dGross / (1 + dRate / 100.0) : dGross;
                dNetSum += dNet;
                dGrossSum += dGross;

                items.Add(new invoice_item_list
                {
                    description_short = Str(row, "BUTEXT"),
                    price_line_amount = new[]
                    {
                        new price_line_amount
                        {
                            net_price_line_amount = Amount(dNet),
                            gross_price_line_amount = Amount(dGross),
                            tax = (decimal)dRate,
                            tax_amount = Amount(dGross - dNet),
                            currency = sCurrency
                        }
                    },
                    accounting_info = new[] { BuildAccountingInfo(row) }
                });

                tax_line tl = taxLines.FirstOrDefault(t => t.tax == (decimal)dRate);
                if (tl == null)
                {
                    tl = new tax_line { tax = (decimal)dRate, currency = sCurrency, net_price_line_amount = "0", gross_price_line_amount = "0", tax_amount = "0" };
                    taxLines.Add(tl);
                }
                tl.net_price_line_amount = Amount(double.Parse(tl.net_price_line_amount, EnCulture) + dNet);
                tl.gross_price_line_amount = Amount(double.Parse(tl.gross_price_line_amount, EnCulture) + dGross);
                tl.tax_amount = Amount(double.Parse(tl.tax_amount, EnCulture) + dGross - dNet);
            }
            inv.invoice_item_list = items.ToArray();
            inv.total_amount = new[]
            {
                new total_amount
                {
                    net_total_amount = Amount(dNetSum),
                    total_gross_amount_excluding_thirdparty_collection = Amount(dGrossSum),
                    currency = sCurrency,
                    tax_line = taxLines.ToArray()
                }
            };

            DateTime? dtDue = Date(first, "FAELLIGKEIT");
            if (dtDue.HasValue)
                inv.payment_conditions = new[] { new payment_conditions { due_date = dtDue.Value, due_dateSpecified = true } };

            string sFile = sBaseName + ".xml";
            SerializeXml(inv, System.IO.Path.Combine(sPackageDir, sFile), null);
            return new extension[] { new Invoice { datafile = sFile } };
        }

        private static accounting_info BuildAccountingInfo(dSBewegungsDaten.SYS_BU_MAINRow row)
        {
            accounting_info ai = new accounting_info
            {
                booking_text = Str(row, "BUTEXT"),
                cost_category_id = Str(row, "KOST1"),
                cost_category_id2 = Str(row, "KOST2")
            };
            long nGKonto = Long(row, "GKONTO");
            if (nGKonto > 0 && nGKonto <= uint.MaxValue)
            {
                ai.account_no = (uint)nGKonto;
                ai.account_noSpecified = true;
            }
            byte bu;
            if (byte.TryParse(Str(row, "SL_BU"), out bu))
            {
                ai.bu_code = bu;
                ai.bu_codeSpecified = true;
            }
            return ai;
        }
    }
}
