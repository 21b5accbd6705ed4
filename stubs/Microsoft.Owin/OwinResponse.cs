// Stand-in for Katana's Microsoft.Owin.IOwinResponse/OwinResponse: writes the response entries
// of the OWIN environment. Written from the callers (StatusCode, ContentType, ReasonPhrase set by
// 003 RefreshTokenProvider) and what the other stand-ins need (headers, body).
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System;

namespace Microsoft.Owin
{
    public interface IOwinResponse
    {
        IDictionary<string, object> Environment { get; }
        int StatusCode { get; set; }
        string ReasonPhrase { get; set; }
        string ContentType { get; set; }
        long? ContentLength { get; set; }
        HeaderDictionary Headers { get; }
        Stream Body { get; set; }
        void Write(string text);
        void Write(byte[] data);
        Task WriteAsync(string text);
    }

    public class OwinResponse : IOwinResponse
    {
        public OwinResponse(IDictionary<string, object> environment)
        {
            Environment = environment;
        }

        public IDictionary<string, object> Environment { get; private set; }

        public int StatusCode
        {
            get { object v; return Environment.TryGetValue(OwinKeys.ResponseStatusCode, out v) && v is int ? (int)v : 200; }
            set { Environment[OwinKeys.ResponseStatusCode] = value; }
        }

        public string ReasonPhrase
        {
            get { object v; return Environment.TryGetValue(OwinKeys.ResponseReasonPhrase, out v) ? v as string : null; }
            set { Environment[OwinKeys.ResponseReasonPhrase] = value; }
        }

        public HeaderDictionary Headers
        {
            get
            {
                object v;
                var headers = Environment.TryGetValue(OwinKeys.ResponseHeaders, out v) ? v as IDictionary<string, string[]> : null;
                if (headers == null)
                {
                    headers = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                    Environment[OwinKeys.ResponseHeaders] = headers;
                }
                return new HeaderDictionary(headers);
            }
        }

        public string ContentType
        {
            get { return Headers.Get("Content-Type"); }
            set { Headers.Set("Content-Type", value); }
        }

        public long? ContentLength
        {
            get { long l; return long.TryParse(Headers.Get("Content-Length"), out l) ? l : (long?)null; }
            set { if (value.HasValue) Headers.Set("Content-Length", value.Value.ToString()); else Headers.Remove("Content-Length"); }
        }

        public Stream Body
        {
            get { object v; return Environment.TryGetValue(OwinKeys.ResponseBody, out v) ? v as Stream : null; }
            set { Environment[OwinKeys.ResponseBody] = value; }
        }

        public void Write(string text)
        {
            Write(Encoding.UTF8.GetBytes(text ?? ""));
        }

        public void Write(byte[] data)
        {
            Body.Write(data, 0, data.Length);
        }

        public Task WriteAsync(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            return Body.WriteAsync(data, 0, data.Length);
        }
    }
}
