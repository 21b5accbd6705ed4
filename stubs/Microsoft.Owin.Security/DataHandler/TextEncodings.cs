// Stand-in for Katana's Microsoft.Owin.Security.DataHandler.Encoder.TextEncodings, written from
// the callers: 003 AudiencesStore (Base64Url.Encode of the secret) and CustomJwtFormat
// (Base64Url.Decode of the stored secret).
using System;

namespace Microsoft.Owin.Security.DataHandler.Encoder
{
    public interface ITextEncoder
    {
        string Encode(byte[] data);
        byte[] Decode(string text);
    }

    public static class TextEncodings
    {
        private static readonly ITextEncoder _base64Url = new Base64UrlTextEncoder();

        /// <summary>Base64 with "-" and "_" instead of "+" and "/", without "=" padding.</summary>
        public static ITextEncoder Base64Url { get { return _base64Url; } }
    }

    public sealed class Base64UrlTextEncoder : ITextEncoder
    {
        public string Encode(byte[] data)
        {
            if (data == null) throw new ArgumentNullException("data");
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        public byte[] Decode(string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            string s = text.Replace('-', '+').Replace('_', '/');
            switch (s.Length % 4)
            {
                case 2: s += "=="; break;
                case 3: s += "="; break;
            }
            return Convert.FromBase64String(s);
        }
    }
}
