using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DatevConnectApiClient.Tests
{
    /// <summary>
    /// Stands in for the DATEVconnect service: an HttpListener on 127.0.0.1 with a free port that
    /// answers one request at a time from a fixed table of (method, path) -> (status, JSON body)
    /// and records what it received.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        public class Seen
        {
            public string Method;
            public string Path;
            public string Query;
            public string Authorization;
            public string Body;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, Tuple<int, string>> _routes = new Dictionary<string, Tuple<int, string>>();
        private readonly Thread _thread;
        public readonly List<Seen> Requests = new List<Seen>();
        public readonly int Port;

        public LoopbackServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        /// <summary>Base address as the controller builds it, with http instead of https.</summary>
        public string AccountingBase { get { return "http://127.0.0.1:" + Port + "/datev/api/accounting/v1"; } }

        public void Answer(string method, string path, int status, string json)
        {
            lock (_routes) _routes[method + " " + path] = Tuple.Create(status, json);
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                var req = ctx.Request;
                string body;
                using (var r = new StreamReader(req.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
                lock (Requests)
                    Requests.Add(new Seen { Method = req.HttpMethod, Path = req.Url.AbsolutePath, Query = req.Url.Query, Authorization = req.Headers["Authorization"], Body = body });
                Tuple<int, string> answer;
                lock (_routes)
                    if (!_routes.TryGetValue(req.HttpMethod + " " + req.Url.AbsolutePath, out answer))
                        answer = Tuple.Create(404, "{\"error_description\":\"no route\"}");
                ctx.Response.StatusCode = answer.Item1;
                if (answer.Item2 != null)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(answer.Item2);
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
