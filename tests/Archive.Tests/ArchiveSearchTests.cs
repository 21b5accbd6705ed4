using System;
using System.Collections.Specialized;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using common_cs;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement.Archiv;
using Tests.Shared;
using Xunit;

namespace Archive.Tests
{
    // The archive search's filters and hit list (common_cs): the web grid's date filters
    // (IgGridResponseHelper), a field-rule value with an apostrophe (FieldIndexRule) and a hit list
    // whose first result field has no caption, searched also with an unreadable date (SuchTabTyped).
    public class ArchiveSearchTests
    {
        // "on" a date as the web grid sends it (milliseconds), on a date column
        [Fact]
        public void DateFilterOnADayBuildsItsCondition()
        {
            var q = new NameValueCollection { { "filter(A_DATUM)", "on(1577750400000)" } };
            string where = IgGridResponseHelper.ApplyFilterExpr(q, new string[0], new[] { "A_DATUM" });
            Assert.Equal("(A_DATUM = '2020-01-01')", where);
        }

        // last month: the days of last month only, not those after it
        [Fact]
        public void LastMonthFilterEndsAtThisMonth()
        {
            var q = new NameValueCollection { { "filter(A_DATUM)", "lastMonth()" } };
            string where = IgGridResponseHelper.ApplyFilterExpr(q, new string[0], new[] { "A_DATUM" });
            string thisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).ToString("yyyy-MM-dd");
            Assert.Contains("A_DATUM < '" + thisMonth + "'", where);
        }

        // a field rule's value with an apostrophe stays one SQL string
        [Fact]
        public void FieldRuleValueWithApostropheStaysOneString()
        {
            string where = FieldIndexRule.BuildSQLWhereConditionFromUAConstraint("[NAME] = {O'Brien}");
            Assert.Contains("'O''BRIEN'", where);
        }

        // A hit list whose first field has no caption: the second field still holds its value.
        [Fact]
        public void HitListFillsTheFieldAfterOneWithoutCaption()
        {
            CSystemContext sc = BehindTheGate.SystemContext();
            CUserContext uc = BehindTheGate.UserContext(sc, LicenseModel.Professional);
            string aro, field;
            using (var con = new OdbcConnection(sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand("SELECT o.ARO, f.NAME FROM ORDNER o INNER JOIN V_BENUTZERRECHTE r ON (r.ARO = o.ARO AND r.KUERZEL = 'SU' AND r.SCHREIBEN = 'J')" +
                                          " INNER JOIN FELDER f ON f.ARO = o.ARO WHERE o.ANAME <> 'SYSTEM' AND f.ART = 4 ORDER BY o.ARO, f.NAME", con);
                using (var rd = cmd.ExecuteReader())
                {
                    Assert.True(rd.Read(), "no folder with write right and index field");
                    aro = rd.GetString(0);
                    field = rd.GetString(1);
                }
            }

            string dir = Path.Combine(Path.GetTempPath(), "archive-search-" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(dir);
                string page = Path.Combine(dir, "Seite1.tif");
                using (var bmp = new Bitmap(100, 100))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.Clear(Color.White);
                    bmp.Save(page, ImageFormat.Tiff);
                }
                File.WriteAllText(Path.ChangeExtension(page, ".txt"), "Seite 1\n");

                string value = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
                var idx = new UADocIndex { FolderNameIntern = aro };
                idx.SetNewDocUID();
                idx.SetIndexField("A_NAME", "Testbeleg");
                idx.SetIndexField(field, value);
                var doc = new UADocument();
                doc.SetDocIndex(idx);
                Assert.True(doc.AddPage(page, Path.ChangeExtension(page, ".txt"), "", "", ""));
                Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, new Dralalio.Common.Archive(sc, uc).ArchiveNewDocument(doc));

                var hits = new SuchTabTyped(new[] { new FelderbeschrBase("", "UID_THIS", 0), new FelderbeschrBase(field, null, 4) },
                    new[] { Tuple.Create(new FelderbeschrBase(field, 4), value) }, 100, false, uc, true);
                var row = hits.Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal(doc.GetDocIndex().DocUID, row[0].ToString());
                Assert.Equal(value, row[1].ToString());

                // a date that cannot be read in a second field finds nothing, not every document
                var none = new SuchTabTyped(new[] { new FelderbeschrBase("", "UID_THIS", 0) },
                    new[] { Tuple.Create(new FelderbeschrBase(field, 4), value), Tuple.Create(new FelderbeschrBase("A_DATUM", 14), "kein Datum") }, 100, false, uc, true);
                Assert.Empty(none.Rows);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
