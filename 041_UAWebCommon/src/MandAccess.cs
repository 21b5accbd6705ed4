using System;
using System.Data.Odbc;
using UAManagement.Context;
using UAManagement.Fibu;
using UAWebCommon.Helpers;

namespace UAWebCommon
{
    /// <summary>
    /// Klasse, um auf Mandantenebene auf Daten zugreifen zu können
    /// </summary>
    public class MandAccess
    {
        /// <summary>
        /// Stays false until Authorize succeeds, and every data method checks it first.
        /// </summary>
        private bool _bIsAuthorized = false;
        private string _sKuerzel = null;

        private CBaseSystemContext _BaseSystemContext = null;
        private OdbcConnection _OdbcCon = null;

        /// <summary>
        /// Konstruktur zur Fibu
        /// </summary>
        /// <param name="baseSystemContext"></param>
        public MandAccess(CBaseSystemContext baseSystemContext)
        {
            _BaseSystemContext = baseSystemContext;
            // The connection is only created here, not opened.
            _OdbcCon = new OdbcConnection(baseSystemContext.ConContext.ConnStrUD);
        }

        /// <summary>
        /// Helpermethode wenn Autorisierung nicht vorhanden
        /// </summary>
        protected void ThrowIfNotAuthorized()
        {
            if (!_bIsAuthorized)
            {
                throw new Exception("NOT_AUTHORIZED");
            }
        }

        /// <summary>
        /// Methode, um Autorisierungsstatus zu prüfen
        /// </summary>
        public bool Authorize(string sKuerzel, string sRessourceServiceSecretKey)
        {
            // jetzt wird noch geprüft ob von einer autorisierten
            // anwendung auf WebAPIRessouceServiceRessouceServiceSecretKey zugegriffen wird
            // und auch der richtige wert für den sRessourceServiceSecretKey geschickt wurde
            if (sRessourceServiceSecretKey != OAuthSettings.GetSecretIDBase64())
            {
                return false;
            }

            // The user code is stored only after the key has matched, so a rejected call never
            // sets it.
            _sKuerzel = sKuerzel;
            _bIsAuthorized = true;
            return true;
        }

        /// <summary>
        /// Gibt alle Mandanten eines Benutzers in einem Objekt (Fibu) zurück
        /// </summary>
        public MandatBasisInfos GetAllByUserFibu()
        {
            // Throws "NOT_AUTHORIZED" when Authorize has not succeeded on this instance.
            ThrowIfNotAuthorized();
            // Returns clients only for the user code given to Authorize, in the configured Fibu.
            return UAManagement.Fibu.Mandant.GetByFibuUser(_sKuerzel, (int)_BaseSystemContext.ConContext.Fibu, _OdbcCon);
        }
    }
}
