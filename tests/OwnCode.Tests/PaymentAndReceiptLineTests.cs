using System;
using System.Data.Odbc;
using System.Globalization;
using System.Threading;
using Dralalio.Context;
using Tests.Shared;
using UAManagement.Fibu;
using UAManagement.Wawi;
using Xunit;

namespace OwnCode.Tests
{
    // UAManagement's Fibu and Wawi: payment records and goods-receipt lines as they are stored and
    // read back.
    public class PaymentAndReceiptLineTests
    {
        static object Scalar(OdbcConnection con, string sql, params object[] values)
        {
            using (OdbcCommand cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v);
                return cmd.ExecuteScalar();
            }
        }

        static OdbcConnection Open()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            OdbcConnection con = new OdbcConnection(sc.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        // A payment record of 1,234,567.89 is stored with its cents.
        [Fact]
        public void PaymentRecordAmountIsStoredWithItsCents()
        {
            string id = Guid.NewGuid().ToString("N").ToUpper();
            using (OdbcConnection con = Open())
            {
                try
                {
                    ZVInfo zv = ZV.Create(new ZVInfo
                    {
                        ID = id, MANDNR = 1, HEFT_ID = Guid.NewGuid().ToString("N").ToUpper(),
                        ZAHLER_KONTOINHABER = "Muster GmbH", ZAHLER_IBAN = "DE02120300000000202051", ZAHLER_BIC = "GENODEF1XYZ",
                        EMPFAENGER_NAME = "Lieferant A", EMPFAENGER_IBAN = "DE89370400440532013000", EMPFAENGER_BIC = "COBADEFFXXX",
                        RECHNUNGSBETRAG = 1234567.89m, ZAHLUNGSBETRAG = 1234567.89m,
                        BELEGNR1 = "RE-1", BELEGNR2 = "", TEXT = "Rg. 1", TEXT2 = "", ZAHLER_STRASSE = "", ZAHLER_ORT = ""
                    }, con);
                    Assert.Null(zv.Error);
                    Assert.Equal(1234567.89m, Convert.ToDecimal(Scalar(con, "SELECT RECHNUNGSBETRAG FROM SYS_ZV WHERE ID = ?", id)));
                    Assert.Equal(1234567.89m, Convert.ToDecimal(Scalar(con, "SELECT ZAHLUNGSBETRAG FROM SYS_ZV WHERE ID = ?", id)));
                }
                finally
                {
                    Scalar(con, "DELETE FROM SYS_ZV WHERE ID = ?", id);
                }
            }
        }

        // Resetting a receipt line that was never split leaves the other unsplit lines in place.
        [Fact]
        public void ResettingAnUnsplitLineKeepsTheOtherLines()
        {
            string a = Guid.NewGuid().ToString("N"), b = Guid.NewGuid().ToString("N");
            using (OdbcConnection con = Open())
            {
                try
                {
                    foreach (string id in new[] { a, b })
                        Scalar(con, "INSERT INTO SYS_EXT_WE (EXT_WE_ID, MANDNR, KANZLEI, BETRIEBNR, FIBU, INT_LIEFERANT, WE_SCHEIN_NR, PARENT_UID, MENGE, NETTO_PREIS, DELETE_FLAG) VALUES (?, 1, 0, 0, 0, 70001, 'LS-1', '', 3, 10.5, 0)", id);
                    UAManagement.BoolResult res = SysExtWe.ResetSplitEntry(new SysExtWeInfo { EXT_WE_ID = a, PARENT_UID = "" }, con);
                    Assert.True(res.Result);
                    Assert.Equal(2L, Convert.ToInt64(Scalar(con, "SELECT COUNT(*) FROM SYS_EXT_WE WHERE EXT_WE_ID IN (?, ?)", a, b)));
                }
                finally
                {
                    Scalar(con, "DELETE FROM SYS_EXT_WE WHERE EXT_WE_ID IN (?, ?)", a, b);
                }
            }
        }

        // A delivery-note line's price of 12.50 reads back as 12.50 where the comma is the group
        // separator (en-US).
        [Fact]
        public void ReceiptLinePriceIsReadBackInADotCulture()
        {
            string heft = Guid.NewGuid().ToString("N").ToUpper();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (OdbcConnection con = Open())
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    WareneingangInfo line = new WareneingangInfo
                    {
                        WK_ID = Guid.NewGuid().ToString("N").ToUpper(), LIEF_HEFT_ID = heft, EINLESE_DATUM = DateTime.Now,
                        INT_ARTIKEL_NR = "A-1", MENGE = 4, NETTO_PREIS = 12.5, MWST = 0.19, BRUTTO_PREIS = 14.88, MANDNR = 1
                    };
                    Assert.True(Wareneingang.Save(line, heft, con).Result);
                    WareneingangInfo back = Assert.Single(Wareneingang.GetAllByHeftID(heft, con));
                    Assert.Equal(12.5, back.NETTO_PREIS);
                    Assert.Equal(14.88, back.BRUTTO_PREIS);
                    Assert.Equal(0.19, back.MWST);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    Scalar(con, "DELETE FROM SYS_WARENEINGANG WHERE LIEF_HEFT_ID = ?", heft);
                }
            }
        }
    }
}
