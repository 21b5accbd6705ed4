// Added for the build: finds the service certificate of a WCF host (approval service, UAService)
// by the name stored for the server (SYS_SERVER.FINGERABDRUCK). Written from its callers: the
// result is the certificate's subject distinguished name, which they pass to
// ServiceCertificate.SetCertificate(LocalMachine, My, FindBySubjectDistinguishedName, ...).
using System;
using System.Security.Cryptography.X509Certificates;
using UAManagement;

namespace common_cs.Certificate
{
    public static class CertificateHelper
    {
        /// <summary>
        /// The subject of the first valid certificate in LocalMachine\My whose common name (or
        /// whole subject) equals sCName; Error is set when the name is empty or no such
        /// certificate is installed.
        /// </summary>
        public static StringResult GetByCName(string sCName)
        {
            StringResult result = new StringResult();
            if (string.IsNullOrWhiteSpace(sCName))
            {
                result.Error = new CManageError("Für den Server ist kein Zertifikat hinterlegt.");
                return result;
            }

            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    bool bMatch = string.Equals(cert.GetNameInfo(X509NameType.SimpleName, false), sCName, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(cert.Subject, sCName, StringComparison.OrdinalIgnoreCase);
                    if (bMatch && DateTime.Now >= cert.NotBefore && DateTime.Now <= cert.NotAfter)
                    {
                        result.Result = cert.Subject;
                        return result;
                    }
                }
                result.Error = new CManageError(string.Format("Das Zertifikat \"{0}\" wurde im Zertifikatspeicher des Computers nicht gefunden.", sCName));
            }
            catch (Exception ex)
            {
                result.Error = new CManageError(string.Format("Der Zertifikatspeicher des Computers konnte nicht gelesen werden: {0}", ex.Message));
            }
            finally
            {
                store.Close();
            }
            return result;
        }
    }
}
