using System;
using System.Net;
using common_cs;
using Tests.Shared;
using Xunit;

namespace GarlaTix.Tests
{
    // Rights the web services check for another user's data and settings (archive search masks,
    // mail server settings), through the host's pipeline behind the licence gate.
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
    }
}
