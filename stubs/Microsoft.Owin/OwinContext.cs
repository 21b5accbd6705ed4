// Stand-in for Katana's Microsoft.Owin.IOwinContext/OwinContext: a typed view over the OWIN
// environment dictionary that the HttpListener host (Microsoft.Owin.Hosting stand-in) fills per
// request. Written from the callers (OwinExceptionHandling, the OAuth contexts' OwinContext.Get/Set).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        IDictionary<string, object> Environment { get; }
        T Get<T>(string key);
        IOwinContext Set<T>(string key, T value);
    }

    public class OwinContext : IOwinContext
    {
        /// <summary>A context with an empty environment (GET /, empty bodies).</summary>
        public OwinContext() : this(CreateEmptyEnvironment()) { }

        public OwinContext(IDictionary<string, object> environment)
        {
            if (environment == null) throw new ArgumentNullException("environment");
            Environment = environment;
            Request = new OwinRequest(environment);
            Response = new OwinResponse(environment);
        }

        public IDictionary<string, object> Environment { get; private set; }
        public IOwinRequest Request { get; private set; }
        public IOwinResponse Response { get; private set; }

        public T Get<T>(string key)
        {
            object value;
            return Environment.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }

        public IOwinContext Set<T>(string key, T value)
        {
            Environment[key] = value;
            return this;
        }

        private static IDictionary<string, object> CreateEmptyEnvironment()
        {
            var env = new Dictionary<string, object>(StringComparer.Ordinal);
            env[OwinKeys.RequestMethod] = "GET";
            env[OwinKeys.RequestScheme] = "http";
            env[OwinKeys.RequestPathBase] = "";
            env[OwinKeys.RequestPath] = "/";
            env[OwinKeys.RequestQueryString] = "";
            env[OwinKeys.RequestHeaders] = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            env[OwinKeys.RequestBody] = Stream.Null;
            env[OwinKeys.ResponseHeaders] = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            env[OwinKeys.ResponseBody] = new MemoryStream();
            env[OwinKeys.CallCancelled] = CancellationToken.None;
            return env;
        }
    }

    /// <summary>Names of the OWIN environment entries used by this host.</summary>
    public static class OwinKeys
    {
        public const string RequestMethod = "owin.RequestMethod";
        public const string RequestScheme = "owin.RequestScheme";
        public const string RequestPathBase = "owin.RequestPathBase";
        public const string RequestPath = "owin.RequestPath";
        public const string RequestQueryString = "owin.RequestQueryString";
        public const string RequestProtocol = "owin.RequestProtocol";
        public const string RequestHeaders = "owin.RequestHeaders";
        public const string RequestBody = "owin.RequestBody";
        public const string ResponseStatusCode = "owin.ResponseStatusCode";
        public const string ResponseReasonPhrase = "owin.ResponseReasonPhrase";
        public const string ResponseHeaders = "owin.ResponseHeaders";
        public const string ResponseBody = "owin.ResponseBody";
        public const string CallCancelled = "owin.CallCancelled";
        public const string User = "server.User";
        public const string RemoteIpAddress = "server.RemoteIpAddress";
        public const string IsLocal = "server.IsLocal";
    }
}
