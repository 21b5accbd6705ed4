/*
 * Combines a shared-key check and token claims with an index accessor to decide document access,
 * and remembers the outcome. Authorize must succeed before DocUID or Kuerzel can be read;
 * otherwise both getters throw NOT_AUTHORIZED. Static factories pair the wrapper with the Arc, WF
 * or Cap accessor.
 */
using System;
using System.Security.Claims;
using System.Security.Principal;
using UAManagement;
using UAManagement.Context;
using UAWebCommon.Helpers;


namespace UAWebCommon.IndexAccess
{
    public  class WebIndexAccess
    {
        private bool _IsAuthorized;
        private String _DocUID;
        private String _Kuerzel;
        private IndexAccessor _IndexAccessor;

        public WebIndexAccess(IndexAccessor iacc)
        {
            _IndexAccessor = iacc;
        }

        /// <summary>
        /// Returns false at once when the key differs from the configured Base64 secret. No state
        /// changes in that case, so values from an earlier successful call stay readable.
        /// </summary>
        public bool Authorize(IPrincipal user, string sDocUID, string sRessourceServiceSecretKey)
        {
            //1. Überprüfe ob der Authentifizierungsschlüssel ok ist
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
                return false;

            _Kuerzel = user.Identity.Name;

            //2. Hole die Berechtigungen für den Vorgang der Dokument-ID id
            _IsAuthorized = false;
            // Precondition: the identity must be a ClaimsIdentity, because with any other type the
            // cast gives null and FindFirst throws.
            var claimsIdentity = user.Identity as ClaimsIdentity;
            var sReadDocUID = claimsIdentity.FindFirst("doc_read_right")?.Value;
            var sWriteDocUID = claimsIdentity.FindFirst("doc_write_right")?.Value;
            // ---> Private Dokument
            if (!string.IsNullOrEmpty(sReadDocUID) || !string.IsNullOrEmpty(sWriteDocUID))
            {
                // A token carrying a document claim covers only that exact UID. A request for any
                // other document fails, because the normal per-user check is not tried in this
                // branch.
                if (sDocUID == sReadDocUID)
                    _IsAuthorized = true;
                if (sDocUID == sWriteDocUID)
                    _IsAuthorized = true;

                if (_IsAuthorized)
                {
                    // Kürzel des Eigentümers.
                    _Kuerzel = "SU";
                    // Claim-based access is still checked by the accessor, but under the fixed
                    // code SU, so Kuerzel later reports SU rather than the token's user name.
                    _IsAuthorized = _IndexAccessor.AuthorizeIndexAccess(_Kuerzel, sDocUID);
                }
            }else
            {
                // Without document claims, the accessor decides directly for the identity name.
                if (_IndexAccessor.AuthorizeIndexAccess(user.Identity.Name, sDocUID))
                    _IsAuthorized = true;
                else
                    _IsAuthorized = false;
            }
            if(_IsAuthorized == true)
            {
                _DocUID = sDocUID;
                _IsAuthorized = true;
                return _IsAuthorized;
            }

            _IsAuthorized = false;
            return false;
        }

        protected void ThrowIfNotAuthorized()
        {
            if (!_IsAuthorized)
                throw new Exception("NOT_AUTHORIZED");
        }

        public static WebIndexAccess GetArcIndexAccess()
        {
            return new WebIndexAccess(new ArcIndexAccessor());
        }
        public static WebIndexAccess GetWFIndexAccess(CBaseSystemContext baseSysContext)
        {
            return new WebIndexAccess(new WFIndexAccessor(baseSysContext));
        }

        public static WebIndexAccess GetCapIndexAccess(CBaseSystemContext baseSysContext)
        {
            return new WebIndexAccess(new CapIndexAccessor(baseSysContext));
        }
        public string DocUID
        {
            get
            {
                ThrowIfNotAuthorized();
                return _DocUID;
            }
        }
        public string Kuerzel
        {
            get
            {
                ThrowIfNotAuthorized();
                return _Kuerzel;
            }
        }
    }
}
