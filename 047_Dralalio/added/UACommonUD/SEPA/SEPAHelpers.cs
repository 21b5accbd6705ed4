// Added for the build: SEPAHelpers.SetValuesFromIndexToZVInfo, which the custom entry mask (046,
// UDCustomerMainCtrl) calls to build the payment record (SYS_ZV, ZVInfo) of a document from its index
// before it creates or modifies it with ZV.Create / ZV.Modify. Its declaring file is not in the
// snapshot; written from that caller. The index keys are the SEPA fields of the entry masks that the
// mask and CapIndexCollection (SEPA state) test: "Zahler Kontoname", "Zahler IBAN", "Zahler BIC",
// "Zahlbar am", "Verwendungszweck", "Verwendungszweck2", "Empf. Name", "Empf. IBAN", "Empf. BIC",
// "Zahlungsbetrag", "Restbetrag"; client numbers come from the client context, the document id and
// the booking values (account, date, document numbers, amount, due date) from the document's index.
using System;
using System.Collections.Generic;
using System.Globalization;
using Dralalio.Context;
using Dralalio.UACommon.ExtendedDocIndex;
using UAManagement.Fibu;

namespace Dralalio.UACommonUD.SEPA
{
    public static class SEPAHelpers
    {
        public static ZVInfo SetValuesFromIndexToZVInfo(CapIndexCollection cap, CMandantContextData mandant)
        {
            Dictionary<string, string> idx = cap.DocIndex.GetInfoDataAsDic();
            ZVInfo zv = new ZVInfo();
            zv.MANDNR = mandant.MandantNr;
            zv.KANZLEI = mandant.Kanzlei;
            zv.BETRIEBNR = mandant.GlbBetriebNr;
            zv.FIBU = (int)mandant.SystemContext.Data.Fibu;
            zv.HEFT_ID = cap.DocIndex.DocUID;

            zv.ZAHLER_KONTOINHABER = Text(idx, "Zahler Kontoname");
            zv.ZAHLER_IBAN = Text(idx, "Zahler IBAN");
            zv.ZAHLER_BIC = Text(idx, "Zahler BIC");
            zv.ZAHLBAR_AM = Date(idx, "Zahlbar am");
            zv.TEXT = Text(idx, "Verwendungszweck");
            zv.TEXT2 = Text(idx, "Verwendungszweck2");
            zv.EMPFAENGER_NAME = Text(idx, "Empf. Name");
            zv.EMPFAENGER_IBAN = Text(idx, "Empf. IBAN");
            zv.EMPFAENGER_BIC = Text(idx, "Empf. BIC");
            zv.ZAHLUNGSBETRAG = Amount(idx, "Zahlungsbetrag");
            zv.RESTBETRAG = Amount(idx, "Restbetrag");

            long nKonto;
            if (long.TryParse(Text(idx, "Konto"), out nKonto))
                zv.KREDITOR_NR = nKonto;
            zv.BELEGDATUM = Date(idx, "Datum");
            zv.FAELLIGKEIT = Date(idx, "Fälligkeit");
            zv.BELEGNR1 = Text(idx, "Belegfeld 1");
            zv.BELEGNR2 = Text(idx, "Belegfeld 2");
            zv.RECHNUNGSBETRAG = Amount(idx, "Umsatz");
            return zv;
        }

        private static string Text(Dictionary<string, string> idx, string key)
        {
            string s;
            return idx.TryGetValue(key, out s) && s != null ? s.Trim() : "";
        }

        private static DateTime? Date(Dictionary<string, string> idx, string key)
        {
            DateTime dt;
            return DateTime.TryParse(Text(idx, key), out dt) ? dt : (DateTime?)null;
        }

        /// <summary>An amount as the masks write it: with a decimal comma (German) or a decimal point.</summary>
        private static decimal Amount(Dictionary<string, string> idx, string key)
        {
            string s = Text(idx, key);
            CultureInfo ci = s.Contains(",") ? CultureInfo.GetCultureInfo("de-DE") : CultureInfo.InvariantCulture;
            decimal d;
            decimal.TryParse(s, NumberStyles.Number, ci, out d);
            return d;
        }
    }
}
