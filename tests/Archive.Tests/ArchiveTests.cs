using System;
using System.Collections.Generic;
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
    // The archive store (native/archive.c in libcommonVALLERA) through 047's Archive as the programs
    // call it, behind the licence gate: archiving a document (ArchiveNewDocument), finding it by an
    // index value (the archive search), fetching its pages (GetDocument), an index-only version
    // (UpdateDocIndex) and the error the callers check for a parent that is not in the archive.
    public class ArchiveTests : IDisposable
    {
        readonly CSystemContext _sc;
        readonly CUserContext _uc;
        readonly Dralalio.Common.Archive _arc;
        readonly string _dir = Path.Combine(Path.GetTempPath(), "archive-tests-" + Guid.NewGuid().ToString("N"));
        readonly string _aro, _field;

        public ArchiveTests()
        {
            _sc = BehindTheGate.SystemContext();
            _uc = BehindTheGate.UserContext(_sc, LicenseModel.Professional);
            _arc = new Dralalio.Common.Archive(_sc, _uc);
            Directory.CreateDirectory(_dir);
            // the shipped archive: a folder SU may write to, with a text index field (ART 4)
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand("SELECT o.ARO, f.NAME FROM ORDNER o INNER JOIN V_BENUTZERRECHTE r ON (r.ARO = o.ARO AND r.KUERZEL = 'SU' AND r.SCHREIBEN = 'J')" +
                                          " INNER JOIN FELDER f ON f.ARO = o.ARO WHERE o.ANAME <> 'SYSTEM' AND f.ART = 4 ORDER BY o.ARO, f.NAME", con);
                using (var rd = cmd.ExecuteReader())
                {
                    Assert.True(rd.Read(), "no folder with write right and index field");
                    _aro = rd.GetString(0);
                    _field = rd.GetString(1);
                }
            }
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        // A page drawn here: a white TIFF with its page number in black.
        string DrawPage(string folder, int page)
        {
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "Seite" + page + ".tif");
            using (var bmp = new Bitmap(300, 200))
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 40))
            {
                g.Clear(Color.White);
                g.DrawString("Seite " + page, font, Brushes.Black, 10, 60);
                bmp.Save(path, ImageFormat.Tiff);
            }
            File.WriteAllText(Path.ChangeExtension(path, ".txt"), "Seite " + page + " des Testbelegs\n");
            return path;
        }

        UADocument NewDocument(string value, string[] pages)
        {
            var idx = new UADocIndex { FolderNameIntern = _aro };
            idx.SetNewDocUID();
            idx.SetIndexField("A_NAME", "Testbeleg");
            idx.SetIndexField(_field, value);
            var doc = new UADocument();
            doc.SetDocIndex(idx);
            foreach (string p in pages)
                Assert.True(doc.AddPage(p, Path.ChangeExtension(p, ".txt"), "", "", ""));
            return doc;
        }

        // The archive search as the viewer's hit list runs it: the latest versions in the user's
        // folders whose field has the value.
        List<string> Find(string value)
        {
            var hits = new SuchTabTyped(new[] { new FelderbeschrBase("UID_THIS", 0) },
                new[] { Tuple.Create(new FelderbeschrBase(_field, 4), value) }, 100, false, _uc, true);
            return hits.Rows.Cast<System.Data.DataRow>().Select(r => r[0].ToString()).ToList();
        }

        [Fact]
        public void ArchivedDocumentIsFoundByIndexValueFetchedBackAndGetsAnIndexOnlyVersion()
        {
            string value = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string[] pages = { DrawPage(Path.Combine(_dir, "in", "_ocrin"), 1), DrawPage(Path.Combine(_dir, "in", "_ocrin"), 2) };
            UADocument doc = NewDocument(value, pages);

            Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, _arc.ArchiveNewDocument(doc));
            string uid = doc.GetDocIndex().DocUID;
            Assert.Equal(new[] { uid }, Find(value));

            UADocument got;
            var res = _arc.GetDocument(uid, Path.Combine(_dir, "out"), out got);
            Assert.Equal(ARC_ACCESS_STATE.OK, res.Result);
            Assert.Equal(2, got.DocPages.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(File.ReadAllBytes(pages[i]), File.ReadAllBytes(got.DocPages[i].fDocFile.strPath));
                Assert.Equal(File.ReadAllText(Path.ChangeExtension(pages[i], ".txt")), File.ReadAllText(got.DocPages[i].fFullTextFile.strPath));
            }
            Assert.Equal(new[] { "Seite1.tif", "Seite2.tif" }, File.ReadAllLines(Path.Combine(_dir, "out", "thmb", "Index.dat")));
            Assert.Equal(value, got.GetDocIndex().GetIndexField(_field));

            // an index-only version: a new value, the parent's pages
            UADocIndex idx = _arc.GetDocIndex(uid);
            string value2 = value + "-2";
            idx.SetIndexField(_field, value2);
            idx.ParentDocUID = uid;
            idx.SetNewDocUID();
            string uid2 = _arc.UpdateDocIndex(idx);
            Assert.NotEqual(uid, uid2);
            Assert.Equal(new[] { uid2 }, Find(value2));
            Assert.Empty(Find(value));

            res = _arc.GetDocument(uid2, Path.Combine(_dir, "out2"), out got);
            Assert.Equal(ARC_ACCESS_STATE.OK, res.Result);
            Assert.Equal(value2, got.GetDocIndex().GetIndexField(_field));
            Assert.Equal(2, got.DocPages.Count);
            for (int i = 0; i < 2; i++)
                Assert.Equal(File.ReadAllBytes(pages[i]), File.ReadAllBytes(got.DocPages[i].fDocFile.strPath));
        }

        [Fact]
        public void VersionOfADocumentNotInTheArchiveIsRefusedAndNothingIsStored()
        {
            string value = "T-" + Guid.NewGuid().ToString("N").Substring(0, 10);
            UADocument doc = NewDocument(value, new[] { DrawPage(Path.Combine(_dir, "in", "_ocrin"), 1) });
            doc.GetDocIndex().ParentDocUID = Guid.NewGuid().ToString("N");
            using (var con = new OdbcConnection(_sc.Data.DBContext.ConnStrUD))
            {
                con.Open();
                var count = new OdbcCommand("SELECT COUNT(*) FROM SYS_DOKUMENTE", con);
                object before = count.ExecuteScalar();

                Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.INCORRECT_DOCUID, _arc.ArchiveNewDocument(doc));
                Assert.Equal(before, count.ExecuteScalar());
            }
            Assert.Empty(Find(value));
        }
    }
}
