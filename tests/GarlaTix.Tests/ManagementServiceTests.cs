using System;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarlaTix.Tests
{
    // The management service (/api/man) through the host's pipeline, signed in behind the licence
    // gate (WebApi): one test per controller with a read and a write on data made here, then the
    // error paths the controllers check.
    public sealed class ManagementServiceTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public ManagementServiceTests(WebApi api)
        {
            _api = api;
        }

        [Fact]
        public void DownloadManagerKeepsTheAutoDownloadSettingPerUser()
        {
            string user = WebApi.NewUserWithoutRights(), token = WebApi.Token(user);
            Assert.False((bool)_api.Get(token, "api/man/DownloadManager/GetAutoDownloadEnabledForUser").Json["ResultObject"]);

            Assert.Equal(HttpStatusCode.OK, _api.Post(token, "api/man/DownloadManager/SetAutoDownloadEnabledForUser?bNewValue=true", "").Status);

            Assert.True((bool)_api.Get(token, "api/man/DownloadManager/GetAutoDownloadEnabledForUser").Json["ResultObject"]);
        }

        [Fact]
        public void GroupTellsTheAdministratorFromAUserWithoutGroups()
        {
            Assert.True((bool)_api.Get(_su, "api/man/Group/isAdmin").Json["ResultObject"]);

            Answer other = _api.Get(WebApi.Token(WebApi.NewUserWithoutRights()), "api/man/Group/isAdmin");
            Assert.Equal(HttpStatusCode.OK, other.Status);
            Assert.False((bool)other.Json["ResultObject"]);
        }

        [Fact]
        public void LogoUploadedThroughTheSystemServiceIsTheSelectedLogo()
        {
            // the web application's settings folder, in the self-hosted application's folder
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content", "Settings"));
            byte[] png = WebApi.Png(12, 7);

            Answer up = _api.Upload(_su, "api/man/system/uploadcustomlogo", "logo.png", png);
            Assert.True((bool)up.Json["ResultObject"], up.ToString());

            string logo = (string)_api.Get(null, "api/man/initialsettings/getselectedlogo").Json["ResultObject"];
            Assert.EndsWith(Convert.ToBase64String(png), logo);
        }

        [Fact]
        public void CostCentreAddedIsListedAndNeedsTheMandantRight()
        {
            string nr = new Random().Next(10000, 99999).ToString();
            const string query = "?mandNr=1&kanzlei=0&betriebNr=0";
            Answer added = _api.Get(_su, "api/man/kostenstellen/addkostenstelle" + query + "&nr=" + nr + "&description=Verwaltung&kostArt=1");
            Assert.Equal(nr, (string)added.Json["ResultObject"]["KOSTENSTELLE"]);

            JArray list = (JArray)_api.Get(_su, "api/man/kostenstellen/getkostenstellen" + query + "&kostArt=1&filter=").Json["Result"];
            Assert.Contains(list, k => (string)k["KOSTENSTELLE"] == nr && (string)k["BEZEICHNUNG"] == "Verwaltung");

            Answer refused = _api.Get(WebApi.Token(WebApi.NewUserWithoutRights()), "api/man/kostenstellen/getkostenstellen" + query + "&kostArt=1&filter=");
            Assert.Equal(HttpStatusCode.Unauthorized, refused.Status);
            Assert.Contains("keine Berechtigungen", refused.Body);
        }

        [Fact]
        public void AccountAddedGivesItsDescriptionAndAnUnknownOneNone()
        {
            string nr = new Random().Next(1000, 9999).ToString();
            const string query = "?mandNr=1&kanzlei=0&betriebNr=0";
            Answer added = _api.Get(_su, "api/man/konten/sachkontoadd" + query + "&nr=" + nr + "&beschreibung=Wareneingang");
            Assert.Null(added.Json["ResultObject"]["Error"].ToObject<object>());

            Assert.True((bool)_api.Get(_su, "api/man/konten/sachkontoexists" + query + "&nr=" + nr).Json["ResultObject"]);
            Assert.Equal("Wareneingang", (string)_api.Get(_su, "api/man/konten/getsachkontodescription" + query + "&gkonto=" + nr).Json);
            Assert.Equal("", (string)_api.Get(_su, "api/man/konten/getsachkontodescription" + query + "&gkonto=1").Json);
        }

        [Fact]
        public void DeputyAddedIsListedAndAStartInThePastIsRefused()
        {
            string absent = WebApi.NewUserWithoutRights(), deputy = WebApi.NewUserWithoutRights(), token = WebApi.Token(absent);
            var entry = new
            {
                KUERZEL = absent, KuerzelFullname = "Ohne Rechte", Description = "Urlaub",
                BeginDateTime = DateTime.Now.AddDays(1).ToString("s"), EndDateTime = DateTime.Now.AddDays(8).ToString("s"),
                StellvertreterTyp = 0, StellvertreterIdentifier = deputy, StellvertreterFullname = "Ohne Rechte"
            };
            string id = (string)_api.Post(token, "api/man/SV/addstellvertreter", entry).Json["ResultObject"]["ID"];

            JArray all = (JArray)_api.Get(token, "api/man/SV/getallstellvertreter").Json["ResultObjectCollection"];
            Assert.Contains(all, e => (string)e["ID"] == id && (string)e["StellvertreterIdentifier"] == deputy);

            var past = JObject.FromObject(entry);
            past["BeginDateTime"] = DateTime.Now.AddDays(-5).ToString("s");
            Answer refused = _api.Post(token, "api/man/SV/addstellvertreter", past);
            Assert.Contains("Vergangenheit", (string)refused.Json["Error"]["ErrorMsg"]);
        }

        [Fact]
        public void MailServerSettingsSavedAreReadBack()
        {
            string host = "mail" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".example.test";
            _api.Post(_su, "api/man/system/updatesmtp", new { SMTPHOST = host, SMTPPORT = 587, SMTPUSERNAME = "web", SMTPPASSWD = "pw", SMTPEMAILFROM = "web@example.test" });

            JToken smtp = _api.Get(_su, "api/man/system/getsmtp").Json["ResultObject"];
            Assert.Equal(host, (string)smtp["SMTPHOST"]);
            Assert.Equal(587, (int)smtp["SMTPPORT"]);
            Assert.Equal("web@example.test", (string)smtp["SMTPEMAILFROM"]);
        }

        [Fact]
        public void UserChangesThePasswordWithTheCurrentOneOnly()
        {
            string user = WebApi.NewUserWithoutRights(), token = WebApi.Token(user);
            var blowfish = new UAManagement.Helpers.Blowfish("<USER_PW_SALT>");
            WebApi.Sql("update BENUTZER set PASSWORT = ? where KUERZEL = ?", blowfish.EncryptStr(user, "alt"), user);

            Answer wrong = _api.Post(token, "api/man/User/setpwd", new { KUERZEL = user, OLDPWD = "falsch", PWD = "neu", PWD2 = "neu" });
            Assert.Equal("Das derzeitige Passwort ist nicht korrekt!", (string)wrong.Json["Error"]["ErrorMsg"]);

            Assert.True((bool)_api.Post(token, "api/man/User/setpwd", new { KUERZEL = user, OLDPWD = "alt", PWD = "neu", PWD2 = "neu" }).Json["ResultObject"]);
            Assert.Equal(blowfish.EncryptStr(user, "neu"), (string)WebApi.Sql("select PASSWORT from BENUTZER where KUERZEL = ?", user));

            _api.Get(token, "api/man/User/setStartModul?startModul=3");
            Assert.Equal(3, (int)_api.Get(token, "api/man/User/getStartModul").Json["ResultObject"]);
        }

        [Fact]
        public void CaseGathersTheDocumentsInANewFolderOfTheStack()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string subject = "Vorgang " + Guid.NewGuid().ToString("N").Substring(0, 6);
            var request = new { AN = "SU", BETREFF = subject, EMPFAENGERART = 0, ERSTELLER = "SU", ERSTELLT = "2026-12-01", FAELLIG = "2027-01-15", FIX = "0", IS_FOLDER = false, DOC_UIDS = new[] { doc.DocId } };

            Answer res = _api.Post(_su, "api/man/vorgang/writevorgangentry?sStackID=" + doc.StackId, request);

            Assert.Equal(HttpStatusCode.OK, res.Status);
            string folder = (string)WebApi.Sql("select FOLDER_ID from SYS_DMS_INFO2 where BETREFF = ?", subject);
            Assert.Equal(subject, (string)WebApi.Sql("select NAME from SYS_MAPPEN where ID = ?", folder));
            Assert.Equal(folder, (string)WebApi.Sql("select MAPPEN_ID from SYS_DMS_HEFT where ID = ?", doc.DocId));
        }

        [Fact]
        public void FollowUpSavedOnADocumentIsReadBack()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            var followUp = new[] { new { WV_DATUM = "2030-05-01T10:00:00Z", BETREFF = "Zahlung prüfen", AN_WEN = "SU", VON_WEM = "SU" } };

            Assert.Equal(HttpStatusCode.OK, _api.Post(_su, "api/man/wiedervorlagen/savewiedervorlagenbydoc?sDocID=" + doc.DocId, followUp).Status);

            JArray read = (JArray)_api.Get(_su, "api/man/wiedervorlagen/getwiedervorlagenbydoc?sDocID=" + doc.DocId).Json["ResultObjectCollection"];
            Assert.Equal("Zahlung prüfen", (string)read.Single()["BETREFF"]);
            Assert.Equal(new DateTime(2030, 5, 1, 10, 0, 0, DateTimeKind.Utc), ((DateTime)read.Single()["WV_DATUM"]).ToUniversalTime());
        }
    }
}
