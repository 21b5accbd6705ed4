/*
 * Loads PersonenKonto entries and wraps the outcome in a PersonenKontoInfos that carries either a
 * Result or an Error. Exceptions thrown inside either method's try block are turned into error
 * text rather than thrown. GetPersonenkontenWithSA works on a connection the caller passes in,
 * while GetPersonenkonten opens and disposes its own connection built from the global machine
 * settings.
 */
using System;
using System.Data;
using UAManagement.Fibu;
using Dralalio.Context;
using UAWebCommon.Helpers;

namespace UAWebCommon.Personenkonten;

public class PersonenkontenHelper
{
    public static PersonenKontoInfos GetPersonenkontenWithSA(int nMandNr, int nKanzlei, int nFibu, int nBetriebNr, int nSA, string sFilter, System.Data.Odbc.OdbcConnection odbcCon)
    {
        PersonenKontoInfos personenKontoInfos = new PersonenKontoInfos();
        try
        {
            // Opens the connection only when it is not already open, and never closes it, so the
            // caller keeps ownership and can reuse it.
            if (odbcCon.State != ConnectionState.Open)
            {
                odbcCon.Open();
            }
            // Passes nFibu before nKanzlei, which differs from this method's own parameter order.
            personenKontoInfos = PersonenKonto.GetByMandantWithSA(nMandNr, nFibu, nKanzlei, nBetriebNr, nSA, true, sFilter, odbcCon);
            return personenKontoInfos;
        }
        catch (Exception ex)
        {
            // ex.ToString includes the stack trace, so the error text holds it as well; Result is
            // cleared so that only the error is returned.
            personenKontoInfos.Error = new UAManagement.CManageError(ex.ToString());
            personenKontoInfos.Result = null;
            return personenKontoInfos;
        }
    }

    public static PersonenKontoInfos GetPersonenkonten(int mandNr, int kanzlei, int betriebNr, string filter)
    {
        PersonenKontoInfos personenKontoInfos = new PersonenKontoInfos();
        // Read before the try block, so a failure while loading settings reaches the caller as an
        // exception.
        MachineSettings globalSettings = MachineSettings.GetGlobalSettings();
        if (!string.IsNullOrEmpty(filter))
        {
            // Replaces each single quote, together with any whitespace around it, by two quotes;
            // for example O ' Brien becomes O''Brien.
            filter = System.Text.RegularExpressions.Regex.Replace(filter, "(\\s*[\\']\\s*)", "''");
        }
        try
        {
            PersonenKontoInfos personenKontoInfos2 = null;
            // The connection string and the Fibu value come from the global settings, and the
            // using block closes the connection before the result is inspected.
            using (System.Data.Odbc.OdbcConnection odbcCon = new System.Data.Odbc.OdbcConnection(globalSettings.BaseSystemContext.ConContext.ConnStrUD))
            {
                odbcCon.Open();
                personenKontoInfos2 = PersonenKonto.GetByMandant(mandNr, (int)globalSettings.BaseSystemContext.ConContext.Fibu, odbcCon, false, filter);
            }
            if (personenKontoInfos2.Error != null)
            {
                // Only the ErrorMsg text of the lookup's error is carried over into a new
                // CManageError.
                personenKontoInfos.Error = new UAManagement.CManageError(personenKontoInfos2.Error.ErrorMsg);
            }
            else
            {
                personenKontoInfos.Result = personenKontoInfos2.Result;
            }
        }
        catch (Exception ex)
        {
            // Any exception from opening the connection or from the lookup becomes the error text,
            // stack trace included.
            personenKontoInfos.Error = new UAManagement.CManageError(ex.ToString());
        }
        return personenKontoInfos;
    }
}
