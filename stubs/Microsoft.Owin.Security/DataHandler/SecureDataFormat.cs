// Stand-in for Katana's Microsoft.Owin.Security.DataHandler namespace. 039 imports the namespace
// without using a type from it; this one small type gives the namespace a member: an
// ISecureDataFormat made of two functions.
using System;

namespace Microsoft.Owin.Security.DataHandler
{
    public class SecureDataFormat<TData> : ISecureDataFormat<TData>
    {
        private readonly Func<TData, string> _protect;
        private readonly Func<string, TData> _unprotect;

        public SecureDataFormat(Func<TData, string> protect, Func<string, TData> unprotect)
        {
            if (protect == null) throw new ArgumentNullException("protect");
            if (unprotect == null) throw new ArgumentNullException("unprotect");
            _protect = protect;
            _unprotect = unprotect;
        }

        public string Protect(TData data)
        {
            return _protect(data);
        }

        public TData Unprotect(string protectedText)
        {
            return _unprotect(protectedText);
        }
    }
}
