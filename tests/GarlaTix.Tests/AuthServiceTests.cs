using System;
using System.Net;
using System.Threading.Tasks;
using AuthorizationService.Models;
using Microsoft.Owin.Security;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarlaTix.Tests
{
    // The sign-in service's controllers (/api/auth) through the host's pipeline. No sign-in passes
    // the licence check, so the session is registered the way InstanceService keeps the session of
    // a signed-in client (user and client, no user context) and the token is signed here (WebApi).
    public sealed class AuthServiceTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;

        public AuthServiceTests(WebApi api)
        {
            _api = api;
        }

        static object Message(string uid, int type, object data)
        {
            return new { sessionUID = "s", messageInfo = new { instanceType = 1, messageType = type, messageUID = uid, senderUID = "test" }, customData = data };
        }

        [Fact]
        public void MessageSentToTheSessionIsHeardByItsListenerOnly()
        {
            string user = WebApi.NewUserWithoutRights(), token = WebApi.Token(user);
            InstanceService.StartNewInstance(user, WebApi.UnidesClient, "");

            Assert.Equal(HttpStatusCode.OK, _api.Put(token, "api/auth/AppInstance/SendMessage", Message("m1", 7, new { done = "archiv" })).Status);

            JToken heard = _api.Get(token, "api/auth/AppInstance/ListenMessagesQuery?lastMsgUID=&messageType=7").Json;
            Assert.Equal("m1", (string)heard["messageInfo"]["messageUID"]);
            Assert.Equal("archiv", (string)heard["customData"]["done"]);
            // a user without a session hears nothing
            Assert.Equal(JTokenType.Null, _api.Get(WebApi.Token(WebApi.NewUserWithoutRights()), "api/auth/AppInstance/ListenMessages?lastMsgUID=").Json.Type);
        }

        [Fact]
        public void MobileScanAppIsPairedWhenTheSessionAnswersItsPin()
        {
            string user = WebApi.NewUserWithoutRights(), browser = WebApi.Token(user);
            InstanceService.StartNewInstance(user, WebApi.UnidesClient, "");
            string app = WebApi.Token(user, WebApi.WebScanClient, "web_scan_app_unconfirmed");

            // the app asks to be paired; the browser session of the same user hears the PIN request
            // and answers it with the next step
            Task<Answer> pairing = Task.Run(() => _api.Post(app, "api/auth/FileTransfer/RegisterSession?ticket=t1&clientSession=handy-1&pin=4711", ""));
            JToken request = _api.Get(browser, "api/auth/AppInstance/ListenMessagesQuery?lastMsgUID=&messageType=101").Json;
            Assert.Equal("4711", (string)request["customData"]["transferInfo"]);
            _api.Put(browser, "api/auth/AppInstance/SendMessage", Message(Guid.NewGuid().ToString(), 100, new { mobileClientSession = "handy-1", transferTaskStep = 2 }));
            Assert.Equal(HttpStatusCode.OK, pairing.Result.Status);

            // an answer for another app session does not pair this one
            Task<Answer> wrong = Task.Run(() => _api.Post(app, "api/auth/FileTransfer/RegisterSession?ticket=t2&clientSession=handy-2&pin=1", ""));
            request = _api.Get(browser, "api/auth/AppInstance/ListenMessagesQuery?lastMsgUID=" + (string)request["messageInfo"]["messageUID"] + "&messageType=101").Json;
            Assert.Equal("handy-2", (string)request["customData"]["mobileClientSession"]);
            _api.Put(browser, "api/auth/AppInstance/SendMessage", Message(Guid.NewGuid().ToString(), 100, new { mobileClientSession = "handy-1", transferTaskStep = 2 }));
            Assert.Equal(HttpStatusCode.HttpVersionNotSupported, wrong.Result.Status);
        }

        [Fact]
        public void PairedScanAppAndItsSessionExchangeMessages()
        {
            string user = WebApi.NewUserWithoutRights(), browser = WebApi.Token(user);
            InstanceService.StartNewInstance(user, WebApi.UnidesClient, "");
            string app = WebApi.Token(user, WebApi.WebScanClient, "web_scan_app_confirmed");

            Assert.Equal(HttpStatusCode.OK, _api.Get(app, "api/auth/FileTransfer/PutMessage?clientSession=handy-1&message=scan.pdf").Status);
            JToken heard = _api.Get(browser, "api/auth/AppInstance/ListenMessagesQuery?lastMsgUID=&messageType=101").Json;
            Assert.Equal("scan.pdf", (string)heard["customData"]["transferInfo"]);
            Assert.Equal(10, (int)heard["customData"]["transferTaskStep"]);

            _api.Put(browser, "api/auth/AppInstance/SendMessage", Message(Guid.NewGuid().ToString(), 100, new { mobileClientSession = "handy-1", transferTaskStep = 10, transferInfo = "erhalten" }));
            Assert.Equal("erhalten", (string)_api.Get(app, "api/auth/FileTransfer/GetMessage?clientSession=handy-1&lastMsgUID=").Json["message"]);
        }

        [Fact]
        public void SessionsOfTheUserAtTheClientsNamedAreEnded()
        {
            string user = WebApi.NewUserWithoutRights();
            InstanceService.StartNewInstance(user, WebApi.UnidesClient, "");

            Assert.Equal(HttpStatusCode.OK, _api.Post(WebApi.Token(user), "api/auth/RefreshTokens/DeleteAll", new[] { WebApi.UnidesClient }).Status);

            Assert.Null(InstanceService.GetInstance(InstanceService.GetInstanceUID(WebApi.UnidesClient, user)));
        }

        [Fact]
        public void RefreshTokenDeletedEndsItsSessionAndAnUnknownOneIsRefused()
        {
            string user = WebApi.NewUserWithoutRights(), token = WebApi.Token(user);
            InstanceService session = InstanceService.StartNewInstance(user, WebApi.UnidesClient, "");
            string refresh = Guid.NewGuid().ToString("N");
            session.AddRefreshToken(refresh, new AuthenticationTicket(new System.Security.Claims.ClaimsIdentity(), new AuthenticationProperties { ExpiresUtc = DateTimeOffset.UtcNow.AddHours(1) }));

            Assert.Equal(HttpStatusCode.OK, _api.Delete(token, "api/auth/RefreshTokens/Delete?id=" + refresh).Status);

            Assert.Null(InstanceService.GetInstance(InstanceService.GetInstanceUID(WebApi.UnidesClient, user)));
            Answer unknown = _api.Delete(token, "api/auth/RefreshTokens/Delete?id=" + refresh);
            Assert.Equal(HttpStatusCode.BadRequest, unknown.Status);
            Assert.Contains("Token Id does not exist", unknown.Body);
        }
    }
}
