/*
 * Checks whether a user may work on a given Mandant and returns the outcome as a BoolResult. The
 * steps run in order on one connection: the user must exist, must hold at least one of two start
 * rights, and must have rights on the Mandant. The first step that fails returns false together
 * with its own message. Any exception is caught and returned as a failed result, so the method
 * does not throw on its own errors. The connection string comes from the global machine settings
 * rather than from the context passed to the constructor.
 */
using System.Data.Odbc;
using UAManagement;
using UAManagement.FENSAREX;
using UAManagement.Context;
using UAServiceDS.UAUserManagement.Utilities;
using UAServiceDS.UAUserManagement.Utilities.UAAddresses;
using UAWebCommon.Helpers;

namespace UAWebCommon.IndexAccess
{
    public class KontoAccessor : MandantAccessor
    {
        private CBaseSystemContext _BaseSystemContext;
        public KontoAccessor(CBaseSystemContext sysContext)
        {
            _BaseSystemContext = sysContext;
        }

        public BoolResult AuthorizeAccess(string sKuerzel, int nMandNr, int nKanzlei, int nBetriebNr)
        {
            // The Fibu value from these same settings is also passed to the Mandant lookup below.
            var settings = MachineSettings.GetGlobalSettings();
            var result = new BoolResult();

            try
            {
                using (var conn = new OdbcConnection(settings.BaseSystemContext.ConContext.ConnStrUD))
                {
                    conn.Open();
                    var userInfo = User.GetById(sKuerzel, conn);
                    if(userInfo == null)
                    {
                        result.Result = false;
                        result.Error = new CManageError("Der Benutzer '" + sKuerzel + "' konnte nicht im System ermittelt werden!");
                        return result;
                    }
                    // The user is rejected only when both rights are missing; holding either one
                    // is enough.
                    if(!userInfo.RECHTE.CanStartUnides  && !userInfo.RECHTE.CanStartWebWorkflow)
                    {
                        result.Result = false;
                        result.Error = new CManageError("Der Benutzer '" + sKuerzel + "' besitzt keine Berechtigungen den angeforderten Vorgang durchzuführen!");
                        return result;
                    }
                    // Rechte auf den Mandanten (MANDANTENRECHTE); für Betriebe gibt es keine eigenen Rechte
                    var mandant = UAManagement.Fibu.Mandant.GetMandById2User(nMandNr, nKanzlei, (int)settings.BaseSystemContext.ConContext.Fibu, sKuerzel, conn);
                    // A Mandant that is returned but carries an Error counts as a failure, just
                    // like a missing one.
                    if (mandant == null || mandant.Error != null)
                    {
                        result.Result = false;
                        // The lookup's own error is preferred; the generic message is used only
                        // when the lookup returned null.
                        result.Error = mandant?.Error ?? new CManageError("Der Mandant existiert nicht oder die Zugriffsrechte sind unzureichend.");
                        return result;
                    }

                    // Error is cleared explicitly, so a successful result never carries a message.
                    result.Result = true;
                    result.Error = null;
                    return result;
                }


            }catch(System.Exception ex)
            {
                // The full exception text, including the stack trace, becomes the error message.
                result.Result = false;
                result.Error = new CManageError(ex.ToString());
            }
            return result;
        }
    }
}
