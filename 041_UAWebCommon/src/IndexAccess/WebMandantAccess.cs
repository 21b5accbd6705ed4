/*
 * Checks a shared key, then lets a mandant accessor decide whether a user code may act for a
 * client, office and business number, keeping those numbers on success.
 */
using System;
using UAManagement;
using UAManagement.Context;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class WebMandantAccess
    {
        private bool _IsAuthorized=false;
        private MandantAccessor _MandantAccessor;
        private int _nMandNr;
        private int _nKanzlei;
        private int _nBtriebNr;
        

        public WebMandantAccess(MandantAccessor iacc)
        {
            this._MandantAccessor = iacc;
        }

        /// <summary>
        /// A wrong key clears the authorized flag and returns a result carrying a German error.
        /// When the accessor refuses, the flag is cleared too, but numbers stored by an earlier
        /// success keep their values.
        /// </summary>
        public BoolResult Authorize(String sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr, string sRessourceServiceSecretKey)
        {
            var result = new BoolResult();
            //1. Überprüfe ob der Authentifizierungsschlüssel ok ist
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                result.Result = false;
                result.Error = new CManageError("Das Authentifizierungstoken ist ungültig!");
                _IsAuthorized = false;
                return result;
            }

            //2. Hole die Berechtigungen für den Vorgang der Dokument-ID id
            result = _MandantAccessor.AuthorizeAccess(sKuerzel,nMandNr,nKanzlei,nBetriebNr);
            if (result.Result)
            {
                _IsAuthorized = true;
                _nMandNr = nMandNr;
                _nKanzlei = nKanzlei;
                _nBtriebNr = nBetriebNr;
            }else
            {
                _IsAuthorized = false;
            }
            return result;
        }

        /// <summary>
        /// Pairs the wrapper with KontoAccessor, so the decision rests only on the user's two start
        /// rights.
        /// </summary>
        public static WebMandantAccess GetKontoAccess(CBaseSystemContext baseSysContext)
        {
            return new WebMandantAccess(new KontoAccessor(baseSysContext));
        }
    }
}
