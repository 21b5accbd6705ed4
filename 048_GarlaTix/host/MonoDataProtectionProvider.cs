// Data protection of the OWIN pipeline under Mono. Katana's default (DPAPI through
// System.Security.Cryptography.DpapiDataProtector) does not exist in Mono, so the OAuth server
// (authorization codes, refresh-token tickets) could not start; here the same protection is done with
// ProtectedData (current user scope), which Mono implements with a key kept in the user's profile.
// The purposes of each protector are its entropy, as with DPAPI.
using System.Security.Cryptography;
using System.Text;
using Microsoft.Owin.Security.DataProtection;

namespace GarlaTix.Host
{
    internal sealed class MonoDataProtectionProvider : IDataProtectionProvider
    {
        private readonly string _appName;

        public MonoDataProtectionProvider(string appName)
        {
            _appName = appName ?? "";
        }

        public IDataProtector Create(params string[] purposes)
        {
            return new Protector(Encoding.UTF8.GetBytes(_appName + "\0" + string.Join("\0", purposes ?? new string[0])));
        }

        private sealed class Protector : IDataProtector
        {
            private readonly byte[] _entropy;

            public Protector(byte[] entropy)
            {
                _entropy = entropy;
            }

            public byte[] Protect(byte[] userData)
            {
                return ProtectedData.Protect(userData, _entropy, DataProtectionScope.CurrentUser);
            }

            public byte[] Unprotect(byte[] protectedData)
            {
                return ProtectedData.Unprotect(protectedData, _entropy, DataProtectionScope.CurrentUser);
            }
        }
    }
}
