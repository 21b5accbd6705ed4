using DatevConnectApiClient.Client;
using DatevConnectApiClient.Management;
using DatevConnectApiClient.Models;
using UAManagement.Fibu;
using Xunit;

namespace DatevConnectApiClient.Tests
{
    public class StammdatenOperatorTests
    {
        // A debitor and a creditor of the service become personal accounts of the operator's
        // business number, as the controller builds the operator for the current client.
        [Fact]
        public void AccountsFromTheServiceKeepTheBusinessNumber()
        {
            var op = new DatevConnectStammdatenOperator(new DatevApiClient("http://127.0.0.1:1/datev/api/accounting/v1", "u", "p"),
                4711, 1, 3, 7, "4711-1", "2024", 4, false, "", "", "DSN=unused");

            PersonenKontoInfo debitor, creditor;
            Assert.True(op.BuildPersKontoInfoFromDatevDebitor(new Debitor { AccountNumber = 100010000, ShortName = "Muster GmbH" }, out debitor).Result);
            Assert.True(op.BuildPersKontoInfoFromDatevCreditor(new Creditor { AccountNumber = 700010000, ShortName = "Elektro Blitz" }, out creditor).Result);

            Assert.Equal(7, debitor.BETRIEBNR);
            Assert.Equal(7, creditor.BETRIEBNR);
        }
    }
}
