/*
 * Fetches SachKonto entries on a connection it opens from the global machine settings, and first
 * reads a system flag that the lookup needs. It returns a SachKontoInfos that holds either the
 * result or an error message. Exceptions raised inside the try block end up as error text.
 */
using System;
using UAManagement.Fibu;
using Dralalio.Context;
using UAWebCommon.Helpers;

namespace UAWebCommon.Sachkonten;

public class SachkontenHelper
{
    public static SachKontoInfos GetSachkonten(int mandNr, int kanzlei, int betriebNr, string filter)
    {
        MachineSettings globalSettings = MachineSettings.GetGlobalSettings();
        SachKontoInfos sachKontoInfos = new SachKontoInfos();
        if (!string.IsNullOrEmpty(filter))
        {
            // Handles quotes the same way as PersonenkontenHelper: each single quote, with any
            // surrounding whitespace, becomes two quotes.
            filter = System.Text.RegularExpressions.Regex.Replace(filter, "(\\s*[\\']\\s*)", "''");
        }
        try
        {
            using System.Data.Odbc.OdbcConnection odbcCon = new System.Data.Odbc.OdbcConnection(globalSettings.BaseSystemContext.ConContext.ConnStrUD);
            odbcCon.Open();
            // The flag is true only when the stored INT_WERT for NoKontoKosStDescription is
            // exactly 1; any other value gives false. It is read on the open connection before the
            // lookup that uses it.
            bool noKontoKosStDescription = SystemContextVarHelper.GetINT_WERTFromKey("NoKontoKosStDescription", odbcCon) == 1;
            SachKontoInfos byMandant = SachKonto.GetByMandant(mandNr, kanzlei, (int)globalSettings.BaseSystemContext.ConContext.Fibu, betriebNr, odbcCon, filter, noKontoKosStDescription);
            if (byMandant.Error != null)
            {
                // Only the ErrorMsg text of the lookup's error is kept.
                sachKontoInfos.Error = new UAManagement.CManageError(byMandant.Error.ErrorMsg);
            }
            else
            {
                sachKontoInfos.Result = byMandant.Result;
            }
        }
        catch (Exception ex)
        {
            // The using declaration disposes the connection when control leaves the try block,
            // including when an exception jumps here.
            sachKontoInfos.Error = new UAManagement.CManageError(ex.ToString());
        }
        return sachKontoInfos;
    }
}
