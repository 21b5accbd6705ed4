using System;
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
    public sealed class ArchiveServiceTests : IClassFixture<WebApi>
    {
        const string Folder = "ARCHIV:BELEGE:RECHNUNGEN";

        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public ArchiveServiceTests(WebApi api)
        {
            _api = api;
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

        [Fact]
        public void IndexOfAnArchivedDocumentIsReadInItsFolderOnly()
        {
            string uid = Guid.NewGuid().ToString("N");
            WebApi.Sql("insert into SYS_SUCHTAB (UID_THIS, UID_PARENT, UID_BASE, ARO, SYS_USER, A_NAME, BELEGNUMMER, LIEFERANT) values (?, '', ?, ?, 'SU', 'Rechnung', 'R-77', 'Muster GmbH')", uid, uid, Folder);

            JArray definition = (JArray)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldDefinition?docUID=" + uid).Json["ResultObject"];
            Assert.Contains(definition, f => (string)f["Name"] == "Belegnummer");
            JArray data = (JArray)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldData?docUID=" + uid).Json["ResultObject"]["DocIndexInfos"];
            Assert.Contains(data, f => (string)f["DicKey"] == "Belegnummer" && (string)f["DicValue"] == "R-77");
            Assert.Contains(data, f => (string)f["DicKey"] == "Lieferant" && (string)f["DicValue"] == "Muster GmbH");

            Assert.Equal("Unauthorized", (string)_api.Get(_su, "api/arc/ArcIndex/GetIndexFieldData?docUID=unbekannt").Json["Error"]["ErrorMsg"]);
            Assert.Equal("Unauthorized", (string)_api.Get(WebApi.Token(OtherUser()), "api/arc/ArcIndex/GetIndexFieldDefinition?docUID=" + uid).Json["Error"]["ErrorMsg"]);
        }

        [Fact]
        public void ViewerKeepsThePdfOptionsOfTheUserAndKnowsNoUnknownDocument()
        {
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
