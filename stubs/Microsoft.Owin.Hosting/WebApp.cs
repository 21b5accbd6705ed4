// Stand-in for Katana's Microsoft.Owin.Hosting (WebApp.Start with the HttpListener server), for a
// start like: using (WebApp.Start(url, app => new GarlaTix.Startup().Configuration(app))) { ... }
// The server builds the OWIN environment for each request, runs the pipeline the Startup classes
// registered, and copies status, headers and the (buffered) body back to HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Owin.Builder;
using Owin;

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        /// <summary>
        /// Builds the pipeline with <paramref name="startup"/> and serves it at <paramref name="url"/>
        /// (e.g. "http://+:9000/", "http://localhost:9000"); dispose the result to stop.
        /// </summary>
        public static IDisposable Start(string url, Action<IAppBuilder> startup)
        {
            if (url == null) throw new ArgumentNullException("url");
            if (startup == null) throw new ArgumentNullException("startup");
            var builder = new AppBuilder();
            builder.Properties["host.Addresses"] = url;
            startup(builder);
            var app = (OwinMiddleware)builder.Build(typeof(OwinMiddleware));
            var server = new OwinHttpListenerServer(url, app);
            server.Start();
            return server;
        }
    }

    internal sealed class OwinHttpListenerServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly OwinMiddleware _app;
        private readonly string _pathBase;
        private readonly CancellationTokenSource _stopping = new CancellationTokenSource();

        public OwinHttpListenerServer(string url, OwinMiddleware app)
        {
            _app = app;
            string prefix = url.EndsWith("/") ? url : url + "/";
            _listener.Prefixes.Add(prefix);
            // Path part of the prefix ("http://+:9000/app/" -> "/app"), which becomes PathBase.
            int hostStart = prefix.IndexOf("://", StringComparison.Ordinal) + 3;
            int pathStart = prefix.IndexOf('/', hostStart);
            _pathBase = prefix.Substring(pathStart).TrimEnd('/');
        }

        public void Start()
        {
            _listener.Start();
            Task.Run(AcceptLoop);
        }

        private async Task AcceptLoop()
        {
            while (!_stopping.IsCancellationRequested)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (_stopping.IsCancellationRequested || !_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    continue;
                }
                var ignored = Task.Run(() => Process(listenerContext));
            }
        }

        private async Task Process(HttpListenerContext listenerContext)
        {
            HttpListenerRequest request = listenerContext.Request;
            HttpListenerResponse response = listenerContext.Response;
            try
            {
                var env = CreateEnvironment(request);
                try
                {
                    await _app.Invoke(new OwinContext(env)).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("OWIN pipeline error for " + request.HttpMethod + " " + request.Url + ": " + ex);
                    env[OwinKeys.ResponseStatusCode] = 500;
                    env[OwinKeys.ResponseReasonPhrase] = null;
                    env[OwinKeys.ResponseHeaders] = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                    env[OwinKeys.ResponseBody] = new MemoryStream();
                }
                WriteResponse(env, request, response);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("OWIN host error: " + ex);
                try { response.Abort(); } catch (Exception) { }
            }
        }

        private IDictionary<string, object> CreateEnvironment(HttpListenerRequest request)
        {
            var headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in request.Headers.AllKeys)
                headers[name] = request.Headers.GetValues(name);

            string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
            string pathBase = "";
            if (_pathBase.Length > 0 && path.StartsWith(_pathBase, StringComparison.OrdinalIgnoreCase))
            {
                pathBase = path.Substring(0, _pathBase.Length);
                path = path.Substring(_pathBase.Length);
            }
            if (path.Length == 0) path = "/";

            var env = new Dictionary<string, object>(StringComparer.Ordinal);
            env[OwinKeys.RequestMethod] = request.HttpMethod;
            env[OwinKeys.RequestScheme] = request.Url.Scheme;
            env[OwinKeys.RequestPathBase] = pathBase;
            env[OwinKeys.RequestPath] = path;
            env[OwinKeys.RequestQueryString] = request.Url.Query.TrimStart('?');
            env[OwinKeys.RequestProtocol] = "HTTP/" + request.ProtocolVersion;
            env[OwinKeys.RequestHeaders] = headers;
            env[OwinKeys.RequestBody] = request.HasEntityBody ? request.InputStream : Stream.Null;
            env[OwinKeys.ResponseStatusCode] = 200;
            env[OwinKeys.ResponseHeaders] = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            env[OwinKeys.ResponseBody] = new MemoryStream();
            env[OwinKeys.CallCancelled] = _stopping.Token;
            env[OwinKeys.RemoteIpAddress] = request.RemoteEndPoint != null ? request.RemoteEndPoint.Address.ToString() : null;
            env[OwinKeys.IsLocal] = request.IsLocal;
            env["owin.Version"] = "1.0";
            return env;
        }

        private static void WriteResponse(IDictionary<string, object> env, HttpListenerRequest request, HttpListenerResponse response)
        {
            int status = env[OwinKeys.ResponseStatusCode] is int ? (int)env[OwinKeys.ResponseStatusCode] : 200;
            object reason;
            env.TryGetValue(OwinKeys.ResponseReasonPhrase, out reason);
            response.StatusCode = status;
            response.StatusDescription = (reason as string) ?? System.Web.HttpWorkerRequest.GetStatusDescription(status);

            foreach (var header in (IDictionary<string, string[]>)env[OwinKeys.ResponseHeaders])
            {
                if (header.Value == null) continue;
                switch (header.Key.ToLowerInvariant())
                {
                    case "content-length":
                    case "transfer-encoding":
                    case "keep-alive":
                    case "connection":
                        break; // set by HttpListener from the body written below
                    case "content-type":
                        response.ContentType = string.Join(", ", header.Value);
                        break;
                    default:
                        foreach (string value in header.Value)
                        {
                            try { response.Headers.Add(header.Key, value); }
                            catch (ArgumentException ex) { Console.Error.WriteLine("OWIN host: header " + header.Key + " not sent: " + ex.Message); }
                        }
                        break;
                }
            }

            var body = (Stream)env[OwinKeys.ResponseBody];
            bool noBody = status == 204 || status == 304 || string.Equals(request.HttpMethod, "HEAD", StringComparison.OrdinalIgnoreCase);
            var memory = body as MemoryStream;
            byte[] data = noBody || memory == null ? new byte[0] : memory.ToArray();
            response.ContentLength64 = data.Length;
            if (data.Length > 0)
                response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }

        public void Dispose()
        {
            _stopping.Cancel();
            try { _listener.Stop(); } catch (ObjectDisposedException) { }
            _listener.Close();
        }
    }
}
