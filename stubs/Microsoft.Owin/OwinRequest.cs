// Stand-in for Katana's Microsoft.Owin.IOwinRequest/OwinRequest: reads the request entries of the
// OWIN environment. Written from what the callers and the other stand-ins use (Path, Query,
// Headers, User, form reading for the token endpoint).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Owin
{
    public interface IOwinRequest
    {
        IDictionary<string, object> Environment { get; }
        string Method { get; set; }
        string Scheme { get; set; }
        bool IsSecure { get; }
        string Host { get; }
        PathString PathBase { get; set; }
        PathString Path { get; set; }
        string QueryString { get; set; }
        ReadableStringCollection Query { get; }
        Uri Uri { get; }
        HeaderDictionary Headers { get; }
        string ContentType { get; }
        Stream Body { get; set; }
        IPrincipal User { get; set; }
        string RemoteIpAddress { get; }
        bool IsLocal { get; }
        CancellationToken CallCancelled { get; }
        Task<ReadableStringCollection> ReadFormAsync();
    }

    public class OwinRequest : IOwinRequest
    {
        private const string FormKey = "Microsoft.Owin.Form#collection";

        public OwinRequest(IDictionary<string, object> environment)
        {
            Environment = environment;
        }

        public IDictionary<string, object> Environment { get; private set; }

        private T Get<T>(string key)
        {
            object value;
            return Environment.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }

        public string Method { get { return Get<string>(OwinKeys.RequestMethod); } set { Environment[OwinKeys.RequestMethod] = value; } }
        public string Scheme { get { return Get<string>(OwinKeys.RequestScheme); } set { Environment[OwinKeys.RequestScheme] = value; } }
        public bool IsSecure { get { return string.Equals(Scheme, "https", StringComparison.OrdinalIgnoreCase); } }
        public string Host { get { return Headers.Get("Host"); } }
        public PathString PathBase { get { return new PathString(Get<string>(OwinKeys.RequestPathBase) ?? ""); } set { Environment[OwinKeys.RequestPathBase] = value.Value ?? ""; } }
        public PathString Path { get { return new PathString(Get<string>(OwinKeys.RequestPath) ?? ""); } set { Environment[OwinKeys.RequestPath] = value.Value ?? ""; } }
        public string QueryString { get { return Get<string>(OwinKeys.RequestQueryString) ?? ""; } set { Environment[OwinKeys.RequestQueryString] = value ?? ""; } }
        public ReadableStringCollection Query { get { return ReadableStringCollection.Parse(QueryString); } }

        public Uri Uri
        {
            get
            {
                string query = QueryString;
                return new Uri(Scheme + "://" + (Host ?? "localhost") + PathBase.ToUriComponent() + Path.ToUriComponent()
                    + (string.IsNullOrEmpty(query) ? "" : "?" + query));
            }
        }

        public HeaderDictionary Headers
        {
            get
            {
                var headers = Get<IDictionary<string, string[]>>(OwinKeys.RequestHeaders);
                if (headers == null)
                {
                    headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                    Environment[OwinKeys.RequestHeaders] = headers;
                }
                return new HeaderDictionary(headers);
            }
        }

        public string ContentType { get { return Headers.Get("Content-Type"); } }
        public Stream Body { get { return Get<Stream>(OwinKeys.RequestBody) ?? Stream.Null; } set { Environment[OwinKeys.RequestBody] = value; } }
        public IPrincipal User { get { return Get<IPrincipal>(OwinKeys.User); } set { Environment[OwinKeys.User] = value; } }
        public string RemoteIpAddress { get { return Get<string>(OwinKeys.RemoteIpAddress); } }
        public bool IsLocal { get { return Get<bool>(OwinKeys.IsLocal); } }
        public CancellationToken CallCancelled { get { return Get<CancellationToken>(OwinKeys.CallCancelled); } }

        /// <summary>
        /// Reads an application/x-www-form-urlencoded body once; later calls get the same values.
        /// </summary>
        public async Task<ReadableStringCollection> ReadFormAsync()
        {
            var form = Get<ReadableStringCollection>(FormKey);
            if (form != null) return form;
            string text;
            using (var reader = new StreamReader(Body, Encoding.UTF8, false, 4096, true))
            {
                text = await reader.ReadToEndAsync().ConfigureAwait(false);
            }
            form = ReadableStringCollection.Parse(text);
            Environment[FormKey] = form;
            return form;
        }
    }
}
