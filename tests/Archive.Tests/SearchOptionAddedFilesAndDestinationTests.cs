using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Reflection;
using common_cs;
using Dralalio;
using Dralalio.Common;
using Dralalio.Context;
using UAManagement.Archiv;
using Tests.Shared;
using Xunit;

namespace Archive.Tests
{
    // 047's Archive as its callers use it, behind the licence gate: the search builder's own
    // last-year option, its pages and a filter on an unknown field, files archived as a new
    // document with a given index (AddDokFile2Arc), a local destination whose path is edited
    // (UALO_Art), the stapling folders made again over an earlier run's and the hand-over of
    // invoices to an external DMS that cannot take place.
    public class SearchOptionAddedFilesAndDestinationTests : IDisposable
    {
        readonly CSystemContext _sc;
        readonly CUserContext _uc;
        readonly Dralalio.Common.Archive _arc;
        readonly string _dir = Path.Combine(Path.GetTempPath(), "archive-added-" + Guid.NewGuid().ToString("N"));

        public SearchOptionAddedFilesAndDestinationTests()
        {
            _sc = BehindTheGate.SystemContext();
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Professional);
            _arc = new Dralalio.Common.Archive(_sc, _uc);
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // A folder with write right for SU and one of its text index fields.
        void FolderAndField(out string aro, out string field)
        {
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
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
        }

        // Archives one document per name with value in field; gives their IDs.
        List<string> ArchiveDocuments(string aro, string field, string value, params string[] names)
        {
            string file = Path.Combine(_dir, "Notiz.txt");
            File.WriteAllText(file, "Notiz zum Beleg\n");
            var mc = new CMandantContext();
            mc.BuildDataContext(_sc, _uc, 1, 0, 0);
            var ids = new List<string>();
            foreach (string name in names)
            {
                var idx = new UDDocIndex(_sc) { FolderNameIntern = aro };
                idx.SetNewDocUID();
                idx.SetIndexField("A_NAME", name);
                idx.SetIndexField(field, value);
                Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, new Dralalio.Common.Archive(_sc, _uc, mc).AddDokFile2Arc(new[] { file }, idx, false).Status);
                ids.Add(idx.DocUID);
            }
            return ids;
        }

        // With the last-year limit the caller chose and more hits of the last year than the
        // search's limit, the search shows hits of the last year, not the older one.
        [Fact]
        public void SearchUsesTheCallersLastYearLimit()
        {
            string aro, field;
            FolderAndField(out aro, out field);
            string value = "L-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string old = ArchiveDocuments(aro, field, value, "Neu 1", "Neu 2", "Alt")[2];
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand("update SYS_SUCHTAB set A_DATUM = ? where UID_THIS = ?", con);
                cmd.Parameters.AddWithValue("", DateTime.Today.AddYears(-2).ToString("yyyy-MM-dd"));
                cmd.Parameters.AddWithValue("", old);
                Assert.Equal(1, cmd.ExecuteNonQuery());
            }

            ArcResultDataView view = _arc.CreateArcSearchBuilder().WithNoCustomColumns()
                .WithGlobalFilterOption(null, true, null).WithSimpleFilterExpr(new Dictionary<string, string> { { field, value } })
                .WithCustomOrder(new Dictionary<string, SORT_ORDER> { { "A_NAME", SORT_ORDER.ASC } }).WithLimit(1).Execute();

            Assert.Equal(new[] { "Neu 1" }, view.Table.Rows.Cast<System.Data.DataRow>().Select(r => r["A_NAME"].ToString()));
        }

        // A filter on a field the archive does not know, next to a known one, stops the search
        // with the unknown name instead of running it with an empty filter slot.
        [Fact]
        public void SearchWithAnUnknownFilterFieldNamesTheField()
        {
            string aro, field;
            FolderAndField(out aro, out field);
            var ex = Assert.Throws<KeyNotFoundException>(() => _arc.CreateArcSearchBuilder().WithAllCustomColumns()
                .WithSimpleFilterExpr(new Dictionary<string, string> { { field, "x" }, { "KEIN_FELD", "x" } })
                .WithCustomOrder(new Dictionary<string, SORT_ORDER> { { "A_NAME", SORT_ORDER.ASC } }).WithLimit(10).Execute());
            Assert.Contains("KEIN_FELD", ex.Message);
        }

        // Paged two at a time, the search builder shows each of three hits once: every page holds
        // its full size and no hit falls between two pages.
        [Fact]
        public void PagedSearchShowsEveryHitOnce()
        {
            string aro, field;
            FolderAndField(out aro, out field);
            string value = "P-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            ArchiveDocuments(aro, field, value, "Beleg 1", "Beleg 2", "Beleg 3");

            var names = new List<string>();
            for (int page = 0; page < 2; page++)
            {
                ArcResultDataView view = _arc.CreateArcSearchBuilder().WithNoCustomColumns()
                    .WithSimpleFilterExpr(new Dictionary<string, string> { { field, value } })
                    .WithCustomOrder(new Dictionary<string, SORT_ORDER> { { "A_NAME", SORT_ORDER.ASC } }).WithPaging(2).MoveToPage(page);
                names.AddRange(view.Table.Rows.Cast<System.Data.DataRow>().Select(r => r["A_NAME"].ToString()));
            }
            Assert.Equal(new[] { "Beleg 1", "Beleg 2", "Beleg 3" }, names);
        }

        // A file added with an index of its own, without OCR, is archived as a new document of one
        // page that the search finds.
        [Fact]
        public void FileAddedWithAnIndexIsArchived()
        {
            string aro, field;
            FolderAndField(out aro, out field);
            string file = Path.Combine(_dir, "Notiz.txt");
            File.WriteAllText(file, "Notiz zum Beleg\n");
            string value = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var idx = new UDDocIndex(_sc) { FolderNameIntern = aro };
            idx.SetNewDocUID();
            idx.SetIndexField("A_NAME", "Testbeleg");
            idx.SetIndexField(field, value);
            var mc = new CMandantContext();
            mc.BuildDataContext(_sc, _uc, 1, 0, 0);

            Dralalio.Common.Archive.AddFileResult res = new Dralalio.Common.Archive(_sc, _uc, mc).AddDokFile2Arc(new[] { file }, idx, false);

            Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, res.Status);
            Assert.Single(res.Dok.DocPages);
            var hits = new SuchTabTyped(new[] { new FelderbeschrBase("UID_THIS", 0) },
                new[] { Tuple.Create(new FelderbeschrBase(field, 4), value) }, 100, false, _uc, true);
            Assert.Equal(new[] { idx.DocUID }, hits.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()));
        }

        // The stapling folders of an earlier run, with a file in the base folder, are made anew
        // and empty.
        [Fact]
        public void StaplingFoldersAreMadeAgainOverAnEarlierRun()
        {
            string baseDir = Path.Combine(_dir, "stapel") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(baseDir);
            File.WriteAllText(Path.Combine(baseDir, "Index.dat"), "1");
            MethodInfo create = typeof(Dralalio.Common.Archive).GetMethod("CreateStaplingDirs", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.True((bool)create.Invoke(_arc, new object[] { baseDir }));
            Assert.Empty(Directory.GetFiles(baseDir));
        }

        // Invoices handed to an external DMS while its system user cannot sign in (the sign-in
        // ends at the licence refusal) give an error, not the null of success.
        [Fact]
        public void InvoicesForAnExternalDmsWithoutSystemUserGiveAnError()
        {
            var mc = new CMandantContext();
            mc.BuildDataContext(_sc, _uc, 1, 0, 0);
            UAManagement.CManageError err = new Dralalio.Common.Archive(_sc, _uc, mc).SendInvoiceToExternDmsFromArc(new[] { Guid.NewGuid().ToString("N") });
            Assert.NotNull(err);
        }

        // A local destination keeping its name gets its new path.
        [Fact]
        public void LocalDestinationKeepsItsNameAndGetsTheNewPath()
        {
            string name = "Ziel-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var art = new UALO_Art(_uc, _sc.Data.DBContext, UniarchModul.UA);
            Assert.Equal(0, art.AddLocal(name, @"C:\Alt"));
            try
            {
                Assert.Equal(0, art.EditLocal(name, @"C:\Alt", name, @"C:\Neu"));

                var reread = new UALO_Art(_uc, _sc.Data.DBContext, UniarchModul.UA);
                Assert.Equal(@"C:\Neu", reread.LocalRowCollection.Single(r => r.NAME == name).PATH);
            }
            finally
            {
                new UALO_Art(_uc, _sc.Data.DBContext, UniarchModul.UA).DeleteLocal(art.Uid);
            }
        }
    }
}
