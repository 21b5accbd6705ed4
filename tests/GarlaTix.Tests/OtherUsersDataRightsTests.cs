using System;
using System.Net;
using common_cs;
using Tests.Shared;
using Xunit;

namespace GarlaTix.Tests
{
    // Rights the web services check for another user's data and settings (archive search masks,
    // mail server settings, capture index data, deputy entries) and for another mandant's data
    // (cost centres, their keywords), through the host's pipeline behind the licence gate.
    public sealed class OtherUsersDataRightsTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public OtherUsersDataRightsTests(WebApi api)
        {
            _api = api;
            BehindTheGate.UserContext(BehindTheGate.SystemContext(), LicenseModel.UNIDES);
        }

        static string UserWithFolderViews()
        {
            string user = WebApi.NewUserWithoutRights();
            BehindTheGate.UserContext(BehindTheGate.SystemContext(), LicenseModel.UNIDES, user, "geheim");
            return user;
        }

        // A user who is no administrator asks to delete a search mask of the same name as another
        // user's: the other user's mask stays.
        [Fact]
        public void SearchMaskOfAnotherUserIsNotDeleted()
        {
            string owner = UserWithFolderViews(), mask = "Fremde " + Guid.NewGuid().ToString("N").Substring(0, 6);
            string ownerToken = WebApi.Token(owner);
            var definition = new { MaskName = mask, Owner = owner, SearchFields = new[] { new { Feldname = "Belegnummer", Pos = 1 } }, DisplayFields = new[] { new { Feldname = "Lieferant", Pos = 1 } } };
            Assert.True((bool)_api.Post(ownerToken, "api/arc/ArcSearch/SaveSearchMask", definition).Json["ResultObject"]);

            _api.Get(WebApi.Token(UserWithFolderViews()), "api/arc/ArcSearch/DeleteSearchMask?sMaskName=" + Uri.EscapeDataString(mask));

            Assert.Contains(_api.Get(ownerToken, "api/arc/ArcSearch/GetSearchMaskFromUser?kuerzel=" + owner).Json["ResultObject"], m => (string)m["Name"] == mask);
        }

        // A deep-link viewer may read the system settings but not change the mail server.
        [Fact]
        public void DeepLinkViewerDoesNotChangeTheMailServer()
        {
            string host = "mail" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".example.test";
            _api.Post(_su, "api/man/system/updatesmtp", new { SMTPHOST = host, SMTPPORT = 587, SMTPUSERNAME = "web", SMTPPASSWD = "pw", SMTPEMAILFROM = "web@example.test" });
            string viewer = WebApi.Token(WebApi.NewUserWithoutRights(), UAWebCommon.Helpers.OAuthSettings.GetDeepLinkAudienceIDs()[0], "deep_link_wf_view");

            Answer res = _api.Post(viewer, "api/man/system/updatesmtp", new { SMTPHOST = "anderer." + host, SMTPPORT = 25, SMTPUSERNAME = "x", SMTPPASSWD = "x", SMTPEMAILFROM = "x@example.test" });

            Assert.Equal(HttpStatusCode.Unauthorized, res.Status);
            Assert.Equal(host, (string)_api.Get(_su, "api/man/system/getsmtp").Json["ResultObject"]["SMTPHOST"]);
        }

        // Another user asks for the index data of SU's capture document: refused.
        [Fact]
        public void CaptureIndexOfAnotherUsersDocumentIsRefused()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));

            Answer res = _api.Get(WebApi.Token(WebApi.NewUserWithoutRights()), "api/cap/CapIndex/GetIndexFieldData/" + doc.DocId);

            Assert.Equal(HttpStatusCode.Unauthorized, res.Status);
        }

        // A user with the start right but no rights on mandant 1 asks for its cost centres: refused.
        [Fact]
        public void CostCentresOfAMandantWithoutRightsAreRefused()
        {
            string user = WebApi.NewUserWithoutRights();
            WebApi.Sql("update BENUTZER set RECHTE = ? where KUERZEL = ?", "1" + new string('0', 254), user);

            Answer res = _api.Get(WebApi.Token(user), "api/man/kostenstellen/getkostenstellen?mandNr=1&kanzlei=0&betriebNr=0&kostArt=1&filter=");

            Assert.Equal(HttpStatusCode.Unauthorized, res.Status);
        }

        // A user edits and deletes a deputy entry of another user by its ID: the entry stays as it was.
        [Fact]
        public void DeputyEntryOfAnotherUserIsNeitherChangedNorDeleted()
        {
            string owner = WebApi.NewUserWithoutRights(), other = WebApi.NewUserWithoutRights(), deputy = WebApi.NewUserWithoutRights();
            var entry = new
            {
                KUERZEL = owner, KuerzelFullname = "Ohne Rechte", Description = "Urlaub",
                BeginDateTime = DateTime.Now.AddDays(1).ToString("s"), EndDateTime = DateTime.Now.AddDays(8).ToString("s"),
                StellvertreterTyp = 0, StellvertreterIdentifier = deputy, StellvertreterFullname = "Ohne Rechte"
            };
            string id = (string)_api.Post(WebApi.Token(owner), "api/man/SV/addstellvertreter", entry).Json["ResultObject"]["ID"];
            string otherToken = WebApi.Token(other);

            _api.Post(otherToken, "api/man/SV/editstellvertreter", new { ID = id, KUERZEL = other, entry.Description, entry.BeginDateTime, entry.EndDateTime, entry.StellvertreterTyp, entry.StellvertreterIdentifier });
            _api.Post(otherToken, "api/man/SV/deletestellvertreter", new[] { id });

            Assert.Equal(owner, (string)WebApi.Sql("select KUERZEL from SYS_BENUTZER_STELLVERTRETER where ID = ?", id));
        }

        // SU, with rights on mandant 1, deletes a keyword of a cost centre of mandant 2: it stays;
        // a keyword of mandant 1's own cost centre is deleted.
        [Fact]
        public void KeywordOfAnotherMandantsCostCentreIsNotDeleted()
        {
            string foreign = Guid.NewGuid().ToString("N").ToUpper(), own = Guid.NewGuid().ToString("N").ToUpper(), nr = new Random().Next(10000, 99999).ToString();
            WebApi.Sql("insert into SYS_KOSTENSTELLEN_460 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART, ID) values (2, 0, 0, 0, ?, 'Fremd', 1, ?)", nr, foreign);
            WebApi.Sql("insert into SYS_KOSTENSTELLEN_460 (MANDNR, KANZLEI, FIBU, BETRIEBNR, KOSTENSTELLE, BESCHREIBUNG, ART, ID) values (1, 0, 0, 0, ?, 'Eigen', 1, ?)", nr, own);
            WebApi.Sql("insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?, ?, 'Fremd')", foreign, foreign);
            WebApi.Sql("insert into SYS_SCHLAGWOERTER (ID, ID_GRUPPE, SCHLAGWORT) values (?, ?, 'Eigen')", own, own);

            _api.Post(_su, "api/man/kostenstellen/deleteschlagwortmulti?mandNr=1&kanzlei=0&betriebNr=0", new[] { own });
            _api.Post(_su, "api/man/kostenstellen/deleteschlagwortmulti?mandNr=1&kanzlei=0&betriebNr=0", new[] { foreign });

            Assert.Equal(0L, Convert.ToInt64(WebApi.Sql("select count(*) from SYS_SCHLAGWOERTER where ID = ?", own)));
            Assert.Equal(1L, Convert.ToInt64(WebApi.Sql("select count(*) from SYS_SCHLAGWOERTER where ID = ?", foreign)));
        }
    }
}
