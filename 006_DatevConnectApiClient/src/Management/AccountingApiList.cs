/*
 * Groups the accounting API wrappers for business partners, general ledger accounts, cost centers,
 * cost systems and accounting sequences. The constructor hands the same DatevApiClient to each of
 * the five wrappers. Callers then reach each one through its get-only property, so the set is
 * fixed once the object is built.
 */
using DatevConnectApiClient.ApiLibrary;
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Management.Logging;
using System.Data.Odbc;
using UAManagement;

namespace DatevConnectApiClient.Management
{
    public class AccountingApiList
    {
        public AccountingApiList(DatevApiClient accountingApiClient)
        {
            GeschftspartnerApi = new DatevBusinessPartnersApi(accountingApiClient);
            SachkontenStammdatenApi = new DatevGeneralLedgerAccountsApi(accountingApiClient);
            KostenstellenApi = new DatevCostCentersUnits(accountingApiClient);
            KostSystemApi = new DatevCostSystemsApi(accountingApiClient);
            BuchungsstapelApi = new DatevAccountingSequencesApi(accountingApiClient);
        }

        public DatevBusinessPartnersApi GeschftspartnerApi { get; }

        public DatevGeneralLedgerAccountsApi SachkontenStammdatenApi { get; }

        public DatevCostCentersUnits KostenstellenApi { get; }

        public DatevCostSystemsApi KostSystemApi { get; }

        public DatevAccountingSequencesApi BuchungsstapelApi { get; }
    }
}
