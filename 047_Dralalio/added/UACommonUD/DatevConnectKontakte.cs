// Added for the build: the export of the personal accounts (Debitoren/Kreditoren) to DATEVconnect
// that UDInstance.ExportPerskontenDatevConnect runs, not in the snapshot: CAbgleich.CKontakt (one
// personal account as the contact handed over), CKonten.LoadPersonenkonten (the accounts of the
// Mandant as contacts) and CDatevConnectFibu.AddPersonenkonto2DATEVConnect (writes one contact to
// DATEV). CKonten and CDatevConnectFibu are not partial, so the two methods are extensions (in
// Dralalio.UACommonUD, which the caller imports). The write is the one the system job "export
// personal accounts to DATEVconnect" does per account (BuildDatev...FromPersKontoInfo +
// SetDatev...); errors go to the DATEVconnect log.
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using common_cs;
using DatevConnectApiClient.Management.Logging;
using Dralalio.Context;
using Dralalio.DB;
using Dralalio.UACommonUD.CustomFibus.DatevConnect;
using Dralalio.UACommonUD.Konten;
using UAManagement.Fibu;

namespace UAManagement.CAbgleich
{
    /// <summary>A personal account of the Mandant as a contact for an external bookkeeping.</summary>
    public class CKontakt
    {
        public CKontakt(PersonenKontoInfo konto)
        {
            Konto = konto;
        }

        /// <summary>The account data (number, kind in SA, name, address, bank, tax data).</summary>
        public PersonenKontoInfo Konto { get; private set; }
    }
}

namespace Dralalio.UACommonUD
{
    public static class DatevConnectKontakte
    {
        /// <summary>
        /// Adds the Debitor and Kreditor accounts of the Mandant to kontakte. The accounts are kept
        /// per Mandant (the accounts table has no booking period), so every period gives the same
        /// list; sBuPeriode is the period the caller exports for.
        /// </summary>
        public static void LoadPersonenkonten(this CKonten konten, ref List<CAbgleich.CKontakt> kontakte, string sBuPeriode)
        {
            if (kontakte == null)
                kontakte = new List<CAbgleich.CKontakt>();
            DsLieferanten.LIEFERANTENDataTable table = konten.BuildPersonenkontenDataTable();
            if (table == null)
                return;
            foreach (DsLieferanten.LIEFERANTENRow row in table)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                CAbgleich.KontoTyp typ = (CAbgleich.KontoTyp)System.Convert.ToInt32(row["SA"]);
                if (typ != CAbgleich.KontoTyp.Debitor && typ != CAbgleich.KontoTyp.Kreditor)
                    continue;
                CPersonenkonto pk = konten.GetPersonenkonto(System.Convert.ToInt64(row["NR"]), typ);
                if (pk != null)
                    kontakte.Add(new CAbgleich.CKontakt(CPersonenkonto.ConvertToPersonenKontoInfo(pk)));
            }
        }

        /// <summary>
        /// Writes the contact's account to DATEV as Debitor or Kreditor (a new record or an update
        /// of the one with the same number). False when it could not be written; the reason is
        /// written to the DATEVconnect log of the Mandant (EXPORT_DEBI / EXPORT_KREDI).
        /// </summary>
        public static bool AddPersonenkonto2DATEVConnect(this CDatevConnectFibu fibu, FIBU nFibu, int nMandNr, int nKanzlei, OdbcConnection odbcCon, CAbgleich.CKontakt k)
        {
            PersonenKontoInfo info = k.Konto;
            var op = fibu.DatevApiController.StammDatenOperator;
            UAManagement.BoolResult result;
            DtvConnectRequestTypes requestType;
            string sArt;
            if (info.SA == (int)CAbgleich.KontoTyp.Kreditor)
            {
                requestType = DtvConnectRequestTypes.EXPORT_KREDI;
                sArt = "Kreditor";
                // DATEV allows at most 9 digits for the customer number, the accounts up to 15.
                info.KUNDENNR = null;
                DatevConnectApiClient.Models.Creditor creditor;
                op.GetDatevCreditor(info.NR, out creditor);
                creditor = creditor ?? new DatevConnectApiClient.Models.Creditor();
                result = op.BuildDatevCreditorFromPersKontoInfo(info, ref creditor);
                if (result.Result)
                    result = op.SetDatevKreditor(creditor, info.NR);
            }
            else if (info.SA == (int)CAbgleich.KontoTyp.Debitor)
            {
                requestType = DtvConnectRequestTypes.EXPORT_DEBI;
                sArt = "Debitor";
                DatevConnectApiClient.Models.Debitor debitor;
                op.GetDatevDebitor(info.NR, out debitor);
                debitor = debitor ?? new DatevConnectApiClient.Models.Debitor();
                result = op.BuildDatevDebitorFromPerKontoInfo(info, ref debitor);
                if (result.Result)
                    result = op.SetDatevDebitor(debitor, info.NR);
            }
            else
                return false;

            if (result.Error == null)
                return true;
            DatevConnectLoggingHelper.WriteErrorEntry($"Der {sArt} '{info.NR} - {info.BEZEICHNUNG}' konnte nicht exportiert werden: {result.Error.ErrorMsg}",
                                                      (int)nFibu, nMandNr, nKanzlei, DtvConnectMessageTypes.Error, requestType, odbcCon);
            return false;
        }
    }
}
