using System;
using System.Data.Odbc;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using Dralalio.Context;
using Microsoft.Owin.Security;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UAWebCommon.Helpers;
using Xunit;

namespace GarlaTix.Tests
{
    // The web services as the host program starts them (GarlaTix.Host.Program.Start, one pipeline
    // on a free loopback port) and a client signed in behind the licence gate: no sign-in passes
    // the licence check, so the bearer token is signed here with the key the services validate
    // (OAuthSettings), as 003's token endpoint would issue it after a sign-in.
    public sealed class WebApi : IDisposable
    {
        public const string UnidesClient = "1991345352.unides.api.tordalio.com";
        public const string WebScanClient = "1991345352.webscan.unides.api.tordalio.com";

        readonly IDisposable _server;
        readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromMinutes(2) };

        public WebApi()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/";
            _server = GarlaTix.Host.Program.Start(Url);
            _client.BaseAddress = new Uri(Url);
        }

        public string Url { get; private set; }

        public void Dispose()
        {
            _client.Dispose();
            _server.Dispose();
        }

        /// <summary>A token of <paramref name="user"/> at <paramref name="clientId"/> with the roles given (default: members).</summary>
        public static string Token(string user, string clientId = UnidesClient, params string[] roles)
        {
            var identity = new ClaimsIdentity("Bearer");
            identity.AddClaim(new Claim(ClaimTypes.Name, user));
            foreach (string role in roles.Length == 0 ? new[] { "members" } : roles)
                identity.AddClaim(new Claim(ClaimTypes.Role, role));
            var props = new AuthenticationProperties { IssuedUtc = DateTimeOffset.UtcNow, ExpiresUtc = DateTimeOffset.UtcNow.AddMinutes(10) };
            props.Dictionary["audience"] = clientId;
            return new UAWebAuthorizationService.Formats.CustomJwtFormat(OAuthSettings.GetIssuer(), new[] { clientId }, OAuthSettings.GetSecretID())
                .Protect(new AuthenticationTicket(identity, props));
        }

        public Answer Get(string token, string path) { return Send(token, HttpMethod.Get, path, null); }
        public Answer Delete(string token, string path) { return Send(token, HttpMethod.Delete, path, null); }
        public Answer Post(string token, string path, object body) { return Send(token, HttpMethod.Post, path, Json(body)); }
        public Answer Put(string token, string path, object body) { return Send(token, HttpMethod.Put, path, Json(body)); }

        /// <summary>A multipart upload of one file, as the browser client sends it.</summary>
        public Answer Upload(string token, string path, string fileName, byte[] data)
        {
            var form = new MultipartFormDataContent();
            var file = new ByteArrayContent(data);
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            form.Add(file, "file", fileName);
            return Send(token, HttpMethod.Post, path, form);
        }

        static HttpContent Json(object body)
        {
            return new StringContent(body as string ?? JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        Answer Send(string token, HttpMethod method, string path, HttpContent content)
        {
            var request = new HttpRequestMessage(method, path) { Content = content };
            if (token != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            HttpResponseMessage res = _client.SendAsync(request).Result;
            return new Answer(res.StatusCode, res.Content.ReadAsByteArrayAsync().Result);
        }

        // ---- data made for the tests, in the database of this machine

        /// <summary>Runs SQL with its values as parameters.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var con = new OdbcConnection(new CSystemContext(false).Data.DBContext.ConnStrUD))
            {
                con.Open();
                var cmd = new OdbcCommand(sql, con);
                foreach (object value in values)
                    cmd.Parameters.AddWithValue("", value);
                return sql.TrimStart().StartsWith("select", StringComparison.OrdinalIgnoreCase) ? cmd.ExecuteScalar() : cmd.ExecuteNonQuery();
            }
        }

        /// <summary>A new user without any rights, groups or mandants; returns the code (KUERZEL).</summary>
        public static string NewUserWithoutRights()
        {
            string kuerzel = "W" + Guid.NewGuid().ToString("N").Substring(0, 7).ToUpperInvariant();
            Sql("insert into BENUTZER (KUERZEL, NAME, RECHTE, WIN_KTO_PASSWD) values (?, ?, ?, MD5(?))", kuerzel, "Ohne Rechte", new string('0', 255), "geheim");
            return kuerzel;
        }

        /// <summary>
        /// A capture document of SU with one page made from <paramref name="png"/>, through the
        /// capture service: SU's stack of mandant 1, a new folder in it, the file uploaded into the
        /// folder.
        /// </summary>
        public CaptureDoc NewCaptureDocument(string token, byte[] png)
        {
            var doc = new CaptureDoc();
            doc.StackId = (string)Post(token, "api/cap/stack/getstacks", new { MANDNR = 1 }).Json["ResultObjectCollection"][0]["ID"];
            doc.FolderId = (string)Get(token, "api/cap/stack/createfolder?sStackID=" + doc.StackId).Json["ResultObject"][0];
            Answer up = Upload(token, "api/cap/stack/uploadfiles?sStapelID=" + doc.StackId + "&sDestID=" + doc.FolderId + "&sARO=&addFileDestination=2", "seite.png", png);
            Assert.Equal(HttpStatusCode.OK, up.Status);
            doc.DocId = (string)up.Json["ResultObjectCollection"][0]["ID"];
            doc.PageId = (string)up.Json["ResultObjectCollection"][1]["ID"];
            return doc;
        }

        /// <summary>A PNG image of w x h pixels in one colour.</summary>
        public static byte[] Png(int w, int h)
        {
            using (var bmp = new System.Drawing.Bitmap(w, h))
            using (var ms = new System.IO.MemoryStream())
            {
                using (var g = System.Drawing.Graphics.FromImage(bmp))
                    g.Clear(System.Drawing.Color.SteelBlue);
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }

    public sealed class CaptureDoc
    {
        public string StackId, FolderId, DocId, PageId;
    }

    public sealed class Answer
    {
        public Answer(HttpStatusCode status, byte[] body)
        {
            Status = status;
            Bytes = body;
        }

        public HttpStatusCode Status { get; private set; }
        public byte[] Bytes { get; private set; }
        public string Body { get { return Encoding.UTF8.GetString(Bytes); } }
        public JToken Json { get { return JToken.Parse(Body); } }

        public override string ToString() { return (int)Status + " " + Body; }
    }
}
