using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarlaTix.Tests
{
    // The user lists of the management service, through the host's pipeline behind the licence gate.
    public sealed class UserListTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public UserListTests(WebApi api)
        {
            _api = api;
        }

        // Both user lists give the users without their stored passwords.
        [Fact]
        public void UserListsGiveNoStoredPasswords()
        {
            string user = WebApi.NewUserWithoutRights();
            WebApi.Sql("update BENUTZER set PASSWORT = ? where KUERZEL = ?", "B1C2D3E4F5", user);

            JToken full = _api.Get(_su, "api/man/User/getallfull?inactiv=-1&canReceiveRedirect=-1&canWorkAsDeputy=-1").Json;
            JToken redirect = _api.Get(_su, "api/man/User/getallcanRedirectTo").Json;

            Assert.Null((string)full["ResultObjectCollection"].Single(u => (string)u["KUERZEL"] == user)["PASSWORT"]);
            Assert.Null((string)redirect["ResultObjectCollection"].Single(u => (string)u["KUERZEL"] == user)["PASSWORT"]);
        }
    }
}
