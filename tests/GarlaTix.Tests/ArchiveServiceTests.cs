using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using common_cs;
using Newtonsoft.Json.Linq;
using Tests.Shared;
using Xunit;

namespace GarlaTix.Tests
{
    // The archive service (/api/arc) through the host's pipeline, signed in behind the licence gate
    // (WebApi; the users' folder views made as a sign-in makes them, BehindTheGate): one test per
    // controller with a read and a write on data made here, then the error paths the controllers
    // check. The archive folder is the shipped one (ARCHIV:BELEGE:RECHNUNGEN, read and written by
    // the administrators).
    public sealed class ArchiveServiceTests : IClassFixture<WebApi>, IClassFixture<Services.Tests.JobServerFixture>
    {
        const string Folder = "ARCHIV:BELEGE:RECHNUNGEN";

        readonly WebApi _api;
        readonly Services.Tests.JobServerFixture _js;
        readonly string _su = WebApi.Token("SU");

        public ArchiveServiceTests(WebApi api, Services.Tests.JobServerFixture js)
        {
            _api = api;
            _js = js;
            BehindTheGate.UserContext(BehindTheGate.SystemContext(), LicenseModel.UNIDES);
        }

        /// <summary>A user without rights, signed in behind the gate (so with his folder views).</summary>
        static string OtherUser()
        {
            string user = WebApi.NewUserWithoutRights();
            BehindTheGate.UserContext(BehindTheGate.SystemContext(), LicenseModel.UNIDES, user, "geheim");
            return user;
        }

        static void AddField(string name, int art, int tab)
        {
            var field = new UAManagement.Archiv.FeldInfo { Name = name, ART = art, TAB = tab, ARO = Folder, BESCHREIBUNG = "", DBUSER = "", DBPWD = "", INFO = "" };
            using (var con = new System.Data.Odbc.OdbcConnection(BehindTheGate.SystemContext().Data.DBContext.ConnStrUD))
            {
                con.Open();
                UAManagement.BoolResult added = UAManagement.Archiv.Feld.AddNewIndexField(field, Dralalio.Context.DBType.MYSQL, con);
                Assert.True(added.Result, added.Error == null ? name : added.Error.ErrorMsg);
            }
        }

        // The CSV export goes to the job server (JobServerFixture) as a system job: the server
        // enters the download for the user; it holds no workflow "SystemJob", so the job does not
        // start, its folder is removed and the action answers with the code's message.
        [Fact]
        public void CsvExportIsEnteredAsADownloadOnTheJobServerAndNeedsItsSystemJob()
        {
            string name = "Export-" + Guid.NewGuid().ToString("N");

            Answer export = _api.Get(_su, "api/arc/ArcSearch/ExportCSV?filename=" + name + "&ARO=" + Folder);

            Assert.Equal(HttpStatusCode.InternalServerError, export.Status);
            Assert.Equal("Fehler beim CSV-Export (Archivauszug)! Überprüfen Sie bitte die JobServer-Konfiguration!", (string)export.Json["ExceptionMessage"]);
            Assert.Equal(_js.ServerId, WebApi.Sql("select JOB_SERVER_ID from SYS_DOWNLOADABLE_CONTENTS where DOWNLOAD_NAME = ? and RECEIVER_ID = 'SU'", name));
            Assert.Null(WebApi.Sql("select ID from SYS_MAPPEN where NAME = 'SYS_JOB_CSV_ARCHIV_EXPORT'"));
            // the download manager lists it from the job server and deletes it there
            JToken entry = _api.Get(_su, "api/man/DownloadManager/GetDownloadableContentEntriesforUser").Json["ResultObjectCollection"]
                .Single(e => (string)e["DOWNLOAD_NAME"] == name);
            Assert.True((int)_api.Get(_su, "api/man/DownloadManager/CheckIfUnseenDownloadsExists").Json["ResultObject"] > 0);
            Assert.True((bool)_api.Post(_su, "api/man/DownloadManager/DeleteContentEntries", new[] { entry }).Json["ResultObject"]);
            Assert.Null(WebApi.Sql("select DOWNLOAD_NAME from SYS_DOWNLOADABLE_CONTENTS where DOWNLOAD_NAME = ?", name));
        }

        [Fact]
        public void SearchableFieldsCarryTheirKindAndSavedMasksAreTheOwners()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6);
            // a memory field (text with the memory option), a date, a fixed list and a plain text
            // field, added to the folder as the archive manager adds index fields
            AddField("Ablage" + id, 4, 128);
            AddField("Faellig" + id, 14, 0);
            AddField("Art" + id, 10, 0);
            AddField("Notiz" + id, 4, 0);

            JArray fields = (JArray)_api.Get(_su, "api/arc/ArcSearch/GetAllSearchableFields?bWhithSysFields=true").Json["ResultObject"];
            Func<string, JToken> field = name => fields.Single(f => (string)f["Feldname"] == name);
            Assert.Equal(22, (int)field("Ablage" + id)["ART"]);
            Assert.True((bool)field("Faellig" + id)["IstDatum"]);
            Assert.True((bool)field("Art" + id)["IstComboBox"]);
            Assert.Equal(4, (int)field("Notiz" + id)["ART"]);
            Assert.True((bool)field("A_Datum")["IstDatum"]);
            Assert.Empty(((JArray)_api.Get(WebApi.Token(OtherUser()), "api/arc/ArcSearch/GetAllSearchableFields?bWhithSysFields=false").Json["ResultObject"]));

            string mask = "Maske " + id;
            var definition = new
            {
                MaskName = mask, Owner = "SU",
                SearchFields = new[] { new { Feldname = "Notiz" + id, Pos = 1, Value = "x" } },
                DisplayFields = new[] { new { Feldname = "Ablage" + id, Pos = 1 } }
            };
            Assert.True((bool)_api.Post(_su, "api/arc/ArcSearch/SaveSearchMask", definition).Json["ResultObject"]);
            Assert.Contains(_api.Get(_su, "api/arc/ArcSearch/GetSearchMaskFromUser?kuerzel=SU").Json["ResultObject"], m => (string)m["Name"] == mask);
            Assert.Equal(new[] { "Notiz" + id }, _api.Get(_su, "api/arc/ArcSearch/GetSearchFields4Mask?maskName=" + Uri.EscapeDataString(mask) + "&kuerzel=SU").Json["ResultObject"].Select(f => (string)f["Feldname"]));

            // another user may not save a mask of SU's
            Assert.False((bool)_api.Post(WebApi.Token(OtherUser()), "api/arc/ArcSearch/SaveSearchMask", definition).Json["ResultObject"]);

            Assert.Equal("true", _api.Get(_su, "api/arc/ArcSearch/DeleteSearchMask?sMaskName=" + Uri.EscapeDataString(mask)).Body);
            Assert.DoesNotContain(_api.Get(_su, "api/arc/ArcSearch/GetSearchMaskFromUser?kuerzel=SU").Json["ResultObject"], m => (string)m["Name"] == mask);
        }

        // The search sorts by the archiving time (SYS_TSA) and the full-text column profile counts
        // the filled columns with LEN, as on SQL Server.
        [Fact]
        public void SearchFindsTheArchivedDocumentByItsIndexValueAndTheProfileShowsFilledColumnsOnly()
        {
            string id = Guid.NewGuid().ToString("N").Substring(0, 6), value = "S-" + id;
            AddField("Leer" + id, 4, 0);
            string uid = ArchiveDocument(value);

            string filter = Uri.EscapeDataString("[{\"DicKey\":\"Belegnummer\",\"DicValue\":\"" + value + "\"}]");
            JToken found = _api.Get(_su, "api/arc/ArcSearch/GetData?pageIndex=0&pageSize=10&col_prof=Volltextsuche&ua_filter=" + filter).Json;
            Assert.Equal(1, (int)found["recordsTotal"]);
            Assert.Equal(uid, (string)found["data"][0]["UID_THIS"]);

            JArray profile = (JArray)_api.Get(_su, "api/arc/ArcSearch/GetColumnProfil?maskName=Volltextsuche&filter=").Json["data"];
            Assert.Contains(profile, c => (string)c["key"] == "BELEGNUMMER");
            Assert.DoesNotContain(profile, c => ((string)c["key"]).StartsWith("LEER" + id.ToUpperInvariant()));
        }

        [Fact]
        public void UserWithoutGroupsDeletesHisMaskAndPublishesNone()
        {
            string user = OtherUser(), token = WebApi.Token(user), mask = "Eigene " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var definition = new { MaskName = mask, Owner = user, SearchFields = new[] { new { Feldname = "Belegnummer", Pos = 1 } }, DisplayFields = new[] { new { Feldname = "Lieferant", Pos = 1 } } };
            Assert.True((bool)_api.Post(token, "api/arc/ArcSearch/SaveSearchMask", definition).Json["ResultObject"]);

            Answer published = _api.Post(token, "api/arc/ArcSearch/PublishMask?sNewName=" + Uri.EscapeDataString(mask + " alle"), new { Name = mask, Owner = user });
            Assert.Equal(HttpStatusCode.OK, published.Status);
            Assert.Equal(JTokenType.Null, published.Json["ResultObject"].Type);

            Assert.Equal("true", _api.Get(token, "api/arc/ArcSearch/DeleteSearchMask?sMaskName=" + Uri.EscapeDataString(mask)).Body);
            Assert.DoesNotContain(_api.Get(token, "api/arc/ArcSearch/GetSearchMaskFromUser?kuerzel=" + user).Json["ResultObject"], m => ((string)m["Name"]).StartsWith(mask));
        }

        [Fact]
        public void IndexOfAnArchivedDocumentIsReadInItsFolderOnly()
        {
            string uid = ArchiveDocument("R-77");

            JArray definition = (JArray)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldDefinition?docUID=" + uid).Json["ResultObject"];
            Assert.Contains(definition, f => (string)f["Name"] == "Belegnummer");
            JArray data = (JArray)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldData?docUID=" + uid).Json["ResultObject"]["DocIndexInfos"];
            Assert.Contains(data, f => (string)f["DicKey"] == "Belegnummer" && (string)f["DicValue"] == "R-77");
            Assert.Contains(data, f => (string)f["DicKey"] == "Lieferant" && (string)f["DicValue"] == "Muster GmbH");

            Assert.Equal("Unauthorized", (string)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldData?docUID=unbekannt").Json["Error"]["ErrorMsg"]);
            Assert.Equal("Unauthorized", (string)_api.Get(WebApi.Token(OtherUser()), "api/arc/ArcIndex/GetIndexFieldDefinition?docUID=" + uid).Json["Error"]["ErrorMsg"]);
        }

        // A document of two pages archived into the folder by the archive store, as the programs
        // archive (Archive.ArchiveNewDocument), signed in behind the gate.
        static string ArchiveDocument(string value)
        {
            Dralalio.Context.CSystemContext sc = BehindTheGate.SystemContext();
            var archive = new Dralalio.Common.Archive(sc, BehindTheGate.UserContext(sc, LicenseModel.Professional));
            string dir = Path.Combine(Path.GetTempPath(), "web-arc-" + Guid.NewGuid().ToString("N"), "_ocrin");
            Directory.CreateDirectory(dir);
            var index = new Dralalio.Common.UADocIndex { FolderNameIntern = Folder };
            index.SetNewDocUID();
            index.SetIndexField("A_NAME", "Rechnung");
            index.SetIndexField("Belegnummer", value);
            index.SetIndexField("Lieferant", "Muster GmbH");
            var doc = new Dralalio.Common.UADocument();
            doc.SetDocIndex(index);
            for (int page = 1; page <= 2; page++)
            {
                string file = Path.Combine(dir, "Seite" + page + ".tif");
                using (var bmp = new Bitmap(300, 200 * page))
                {
                    using (var g = Graphics.FromImage(bmp))
                        g.Clear(Color.White);
                    bmp.Save(file, ImageFormat.Tiff);
                }
                File.WriteAllText(Path.ChangeExtension(file, ".txt"), "Seite " + page);
                Assert.True(doc.AddPage(file, Path.ChangeExtension(file, ".txt"), "", "", ""));
            }
            Assert.Equal(Dralalio.Common.Archive.ArchiveNewDocumentResult.OK, archive.ArchiveNewDocument(doc));
            return doc.GetDocIndex().DocUID;
        }

        [Fact]
        public void ViewerShowsThePagesOfAnArchivedDocumentAndKeepsThePdfOptionsOfTheUser()
        {
            string uid = ArchiveDocument("A-" + Guid.NewGuid().ToString("N").Substring(0, 8));

            Assert.Equal("2", _api.Get(_su, "api/arc/DocViewer/GetDocumentPageCount?docUID=" + uid).Body);
            string image = (string)_api.Get(_su, "api/arc/DocViewer/GetDocumentImage?docUID=" + uid + "&pageIndex=2").Json["DATA"];
            using (var img = Image.FromStream(new MemoryStream(Convert.FromBase64String(image.Substring(image.IndexOf(',') + 1)))))
                Assert.Equal(new Size(300, 400), img.Size);
            Assert.Equal("-1", _api.Get(WebApi.Token(OtherUser()), "api/arc/DocViewer/GetDocumentPageCount?docUID=" + uid).Body);

            string token = WebApi.Token(WebApi.NewUserWithoutRights());

            _api.Put(token, "api/arc/DocViewer/SetPdfPrintOptions", new { pdfPrintAnno = true, pdfPrintIndex = false, pdfPrintDMS = true });

            JToken options = _api.Get(token, "api/arc/DocViewer/GetPdfPrintOptions").Json;
            Assert.True((bool)options["pdfPrintAnno"]);
            Assert.False((bool)options["pdfPrintIndex"]);
            Assert.True((bool)options["pdfPrintDMS"]);
            Assert.Equal("-1", _api.Get(_su, "api/arc/DocViewer/GetDocumentPageCount?docUID=unbekannt").Body);
        }
    }
}
