using System.Collections.Generic;
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Controller;
using DatevConnectApiClient.Models;
using UAManagement;
using Xunit;

namespace DatevConnectApiClient.Tests
{
    public class MandantenOperatorTests
    {
        private const string Clients = "/datev/api/accounting/v1/clients/";

        private static DatevConnectMandantenOperator Operator(LoopbackServer server)
        {
            // The ODBC connection is only built here; GetAllDatevMandanten never opens it.
            return new DatevConnectMandantenOperator(new DatevApiClient(server.AccountingBase, "u", "p"), "DSN=unused");
        }

        [Fact]
        public void ClientsOfTheServiceAreListed()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Clients, 200,
                    "[{\"id\":\"4711-1\",\"number\":4711,\"name\":\"Muster GmbH\"},{\"id\":\"4712-1\",\"number\":4712,\"name\":\"Beispiel KG\"}]");

                List<AccountingClient> clients;
                BoolResult result = Operator(server).GetAllDatevMandanten(out clients);

                Assert.True(result.Result);
                Assert.Null(result.Error);
                Assert.Equal(new[] { "4711-1", "4712-1" }, clients.ConvertAll(c => c.Id).ToArray());
                Assert.Equal(4712, clients[1].Number);
                Assert.Equal("Beispiel KG", clients[1].Name);
            }
        }

        [Fact]
        public void ServerErrorBecomesAnErrorResultWithTheServicesText()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Clients, 500,
                    "{\"error_description\":\"Interner Fehler im Rechnungswesen\",\"additional_messages\":[{\"description\":\"Bestand gesperrt\"}]}");

                List<AccountingClient> clients;
                BoolResult result = Operator(server).GetAllDatevMandanten(out clients);

                Assert.False(result.Result);
                Assert.Contains("Statuscode: 500", result.Error.ErrorMsg);
                Assert.Contains("Interner Fehler im Rechnungswesen", result.Error.ErrorMsg);
                Assert.Contains("Bestand gesperrt", result.Error.ErrorMsg);
                Assert.Empty(clients);
            }
        }

        [Fact]
        public void UnavailableServiceGetsItsOwnMessage()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Clients, 503, null);

                List<AccountingClient> clients;
                BoolResult result = Operator(server).GetAllDatevMandanten(out clients);

                Assert.False(result.Result);
                Assert.Equal("Der DATEVconnect-Dienst ist nicht erreichbar!", result.Error.ErrorMsg);
            }
        }

        [Fact]
        public void EmptyClientListIsAnError()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Clients, 200, "[]");

                List<AccountingClient> clients;
                BoolResult result = Operator(server).GetAllDatevMandanten(out clients);

                Assert.False(result.Result);
                Assert.Equal("Der DATEVconnect-Dienst konnte keine Mandanten zurückgeben!", result.Error.ErrorMsg);
            }
        }
    }
}
