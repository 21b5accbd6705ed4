using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Claims;
using System.Threading.Tasks;
using common_cs;
using Dralalio.Context;
using Microsoft.AspNet.SignalR.Client;
using Microsoft.Owin.Security;
using UAWebCommon.Helpers;
using Xunit;

namespace GarlaTix.Tests
{
    // The web services' start (the host's start of GarlaTix.Startup: one pipeline, branched by path)
    // served on a free loopback port, against this machine's configuration and database (config/install.sh,
    // db/create.sh: user SU with password "unides", no licence). Runs under Mono with MONO_IOMAP=all.
    public sealed class GarlaTixHostTests : IDisposable
    {
        const string UnidesClient = "1991345352.unides.api.tordalio.com";

        const string HubClient = "1991345352.hub.api.tordalio.com";

        readonly IDisposable _server;
        readonly HttpClient _client = new HttpClient();
        readonly string _url;

        public GarlaTixHostTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = _url = "http://localhost:" + port + "/";
            _server = GarlaTix.Host.Program.Start(url);
            _client.BaseAddress = new Uri(url);
        }

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        HttpResponseMessage RequestToken(string user, string password, string clientId)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" }, { "username", user }, { "password", password }, { "client_id", clientId }
            });
            return _client.PostAsync("Token", form).Result;
        }

        // A token as 003's token endpoint issues it after a successful sign-in (its own JWT format),
        // signed with the key the services validate.
        static string Token(string clientId, params string[] roles)
        {
            var identity = new ClaimsIdentity("Bearer");
            identity.AddClaim(new Claim(ClaimTypes.Name, "SU"));
            foreach (string role in roles)
                identity.AddClaim(new Claim(ClaimTypes.Role, role));
            var props = new AuthenticationProperties { IssuedUtc = DateTimeOffset.UtcNow, ExpiresUtc = DateTimeOffset.UtcNow.AddMinutes(5) };
            props.Dictionary["audience"] = clientId;
            return new UAWebAuthorizationService.Formats.CustomJwtFormat(OAuthSettings.GetIssuer(), new[] { clientId }, OAuthSettings.GetSecretID())
                .Protect(new AuthenticationTicket(identity, props));
        }

        static string LoginMessage(CUserContext.Result result)
        {
            string msg;
            bool licenceProblem;
            CHelpers.CreateLoginErrorMessage(result, out msg, out licenceProblem, false);
            return msg;
        }

        [Fact]
        public void SignInOfTheRightUserWithoutLicenceIsRefusedWithTheLicenceMessage()
        {
            HttpResponseMessage res = RequestToken("SU", "unides", UnidesClient);
            string body = res.Content.ReadAsStringAsync().Result;

            Assert.Equal(HttpStatusCode.BadRequest, res.StatusCode);
            Assert.Contains("\"invalid_grant\"", body);
            Assert.Contains(LoginMessage(CUserContext.Result.NO_LICENSE), body);
            Assert.DoesNotContain("access_token", body);
        }

        [Fact]
        public void SignInWithAWrongPasswordIsRefusedWithThePasswordMessage()
        {
            string body = RequestToken("SU", "falsch", UnidesClient).Content.ReadAsStringAsync().Result;

            Assert.Contains(LoginMessage(CUserContext.Result.PWD_FAILED), body);
            Assert.DoesNotContain("access_token", body);
        }

        [Fact]
        public void UnknownClientIsRefused()
        {
            HttpResponseMessage res = RequestToken("SU", "unides", "fremd.example");

            Assert.Equal(HttpStatusCode.BadRequest, res.StatusCode);
            Assert.Contains("invalid_clientId", res.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void ControllerRouteOfABranchAsksForSignInAndUnknownRouteIsNotFound()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, _client.GetAsync("api/man/Group/isAdmin").Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, _client.GetAsync("api/man/Group/gibtEsNicht").Result.StatusCode);
        }

        [Fact]
        public void GlobalThemeIsServedWithoutSignInStoredThemeBeforeTheDefault()
        {
            const string url = "api/man/initialsettings/getselectedglobaltheme";
            Assert.Contains("Styles/Blue/dist/GarlaTix_BLUE.css", _client.GetStringAsync(url).Result);

            using (var con = new System.Data.Odbc.OdbcConnection(new CSystemContext(false).Data.DBContext.ConnStrUD))
            {
                con.Open();
                var ins = new System.Data.Odbc.OdbcCommand("insert into SYSPARA_ (NAME, CHAR_WERT) values (?, ?)", con);
                ins.Parameters.AddWithValue("", "GARLATIX_GLOBAL_THEME");
                ins.Parameters.AddWithValue("", "Styles/Green/dist/GarlaTix_GREEN.css");
                ins.ExecuteNonQuery();
                try
                {
                    Assert.Contains("GarlaTix_GREEN.css", _client.GetStringAsync(url).Result);
                }
                finally
                {
                    var del = new System.Data.Odbc.OdbcCommand("delete from SYSPARA_ where NAME = ?", con);
                    del.Parameters.AddWithValue("", "GARLATIX_GLOBAL_THEME");
                    del.ExecuteNonQuery();
                }
            }
        }

        [Fact]
        public void CorsPreflightOfABrowserClientIsAllowed()
        {
            var preflight = new HttpRequestMessage(HttpMethod.Options, "api/arc/Document/GetDocument");
            preflight.Headers.Add("Origin", "http://client.test");
            preflight.Headers.Add("Access-Control-Request-Method", "GET");
            preflight.Headers.Add("Access-Control-Request-Headers", "authorization");
            HttpResponseMessage res = _client.SendAsync(preflight).Result;

            Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            Assert.Equal("http://client.test", string.Join(",", res.Headers.GetValues("Access-Control-Allow-Origin")));
        }

        [Fact]
        public void HubConnectionReceivesTheCompletionTheArchiveServiceSends()
        {
            using (var hub = new HubConnection(_url + "api/arc/hubs", new Dictionary<string, string> { { "access_token", Token(HubClient, "hub_client") } }, false))
            {
                var completed = new TaskCompletionSource<string>();
                hub.CreateHubProxy("AsyncCompletedHub").On<string>("AsyncCompleted", id => completed.TrySetResult(id));
                hub.Start().Wait(TimeSpan.FromSeconds(30));
                Assert.Equal(ConnectionState.Connected, hub.State);

                var analyze = new HttpRequestMessage(HttpMethod.Get, "api/arc/CapStackManager/Analyze?sFolderID=1&sConnectionID=" + hub.ConnectionId + "&sRequestID=req-7");
                analyze.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", Token(HubClient, "members"));
                Assert.Equal(HttpStatusCode.OK, _client.SendAsync(analyze).Result.StatusCode);

                Assert.True(completed.Task.Wait(TimeSpan.FromSeconds(10)), "no message on the hub connection");
                Assert.Equal("req-7", completed.Task.Result);
            }
        }
    }
}
