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
    // last-year option and its pages, files archived as a new document with a given index
    // (AddDokFile2Arc) and a local destination whose path is edited (UALO_Art).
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

        // The last-year limit the caller chose reaches the search, not the system setting (off).
        [Fact]
        public void SearchUsesTheCallersLastYearLimit()
        {
            ArcResultDataView view = _arc.CreateArcSearchBuilder().WithNoCustomColumns()
                .WithGlobalFilterOption(null, true, null).WithNoFilter()
                .WithCustomOrder(new Dictionary<string, SORT_ORDER>()).WithLimit(10).Execute();

            var settings = (STT_GLB_SETTINGS)typeof(SuchTabTypedExt)
                .GetField("_SSTSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view.Table);
            Assert.True(settings.UA_VIEW_LAST_YEAR_LIMIT);
        }

        // Paged two at a time, the search builder shows each of three hits once: every page holds
        // its full size and no hit falls between two pages.
        [Fact]
        public void PagedSearchShowsEveryHitOnce()
        {
            string aro, field;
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
            string file = Path.Combine(_dir, "Notiz.txt");
            File.WriteAllText(file, "Notiz zum Beleg\n");
            string value = "P-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            var mc = new CMandantContext();
            mc.BuildDataContext(_sc, _uc, 1, 0, 0);
            foreach (string name in new[] { "Beleg 1", "Beleg 2", "Beleg 3" })
            {
                var idx = new UDDocIndex(_sc) { FolderNameIntern = aro };
                idx.SetNewDocUID();
                idx.SetIndexField("A_NAME", name);
                idx.SetIndexField(field, value);
                Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, new Dralalio.Common.Archive(_sc, _uc, mc).AddDokFile2Arc(new[] { file }, idx, false).Status);
            }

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
