using System;
using System.Linq;
using System.Text;
using DatevConnectApiClient.ApiLibrary;
using DatevConnectApiClient.Client;
using DatevConnectApiClient.Models;
using Newtonsoft.Json;
using Xunit;

namespace DatevConnectApiClient.Tests
{
    public class AccountingApiTests
    {
        private const string Accounts = "/datev/api/accounting/v1/clients/C-4711/fiscal-years/20250101/general-ledger-accounts/";
        private const string Debitors = "/datev/api/accounting/v1/clients/C-4711/fiscal-years/20250101/debitors/";

        [Fact]
        public void GeneralLedgerAccountsOfAClientAreReadFromTheService()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Accounts, 200,
                    "[{\"id\":\"12000000\",\"account_number\":1200,\"caption\":\"Bank\"}," +
                    " {\"id\":\"84000000\",\"account_number\":8400,\"caption\":\"Erl\\u00f6se 19 % USt\",\"unknown\":1}]");
                var api = new DatevGeneralLedgerAccountsApi(new DatevApiClient(server.AccountingBase, "buchhalter", "geheim"));

                ApiResponse<System.Collections.Generic.List<GeneralLedgerAccount>> response = api.GetGeneralLedgerAccountsByClientID("C-4711", "20250101");

                Assert.Equal(200, response.StatusCode);
                Assert.Equal(2, response.Data.Count);
                Assert.Equal("12000000", response.Data[0].Id);
                Assert.Equal(1200, response.Data[0].AccountNumber);
                Assert.Equal("Erlöse 19 % USt", response.Data[1].Caption);
                var seen = server.Requests.Single();
                Assert.Equal("GET", seen.Method);
                Assert.Equal(Accounts, seen.Path);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("buchhalter:geheim")), seen.Authorization);
            }
        }

        [Fact]
        public void DebitorsComeBackWithAddressesBanksAndCommunications()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Debitors, 200,
                    "[{\"id\":\"100010000\",\"account_number\":100010000,\"short_name\":\"Muster\",\"is_business_partner_active\":true," +
                    "\"legal_person\":{\"legal_name\":\"Muster GmbH\"},\"accounting_information\":{\"tax_number\":\"123/456\"}," +
                    "\"addresses\":[{\"id\":\"a1\",\"street\":\"Hauptstr. 1\",\"postal_code\":\"90402\",\"city\":\"N\\u00fcrnberg\",\"country_code\":\"DE\"}]," +
                    "\"banks\":[{\"id\":\"b1\",\"iban\":\"DE02120300000000202051\",\"bic\":\"BYLADEM1001\",\"is_business_partner_bank\":true,\"business_partner_bank_position\":1}]," +
                    "\"communications\":[{\"id\":\"c1\",\"communication_type\":\"phone\",\"communication_data_content\":\"0911 1234\"," +
                    "\"communication_usage_type\":{\"is_main_communication_usage_type\":true}}]}]");
                var api = new DatevBusinessPartnersApi(new DatevApiClient(server.AccountingBase, "u", "p"));

                var response = api.GetDebitorsByClientID("C-4711", "20250101", null, null, null, null, "all");

                Debitor d = response.Data.Single();
                Assert.Equal(100010000, d.AccountNumber);
                Assert.Equal("Muster GmbH", d.LegalPerson.LegalName);
                Assert.Equal("123/456", d.AccountingInformation.TaxNumber);
                Assert.Equal("Nürnberg", d.Addresses[0].City);
                Assert.True(d.Banks[0].IsBusinessPartnerBank);
                Assert.Equal("DE02120300000000202051", d.Banks[0].Iban);
                Assert.Equal("phone", d.Communications[0].CommunicationType);
                Assert.True(d.Communications[0].CommunicationUsageType.IsMainCommunicationUsageType);
                Assert.Equal("?expand=all", server.Requests.Single().Query);
            }
        }

        [Fact]
        public void UpdatedDebitorIsSentAsSnakeCaseJsonWithoutEmptyFields()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("PUT", Debitors + "100010000", 204, null);
                var api = new DatevBusinessPartnersApi(new DatevApiClient(server.AccountingBase, "u", "p"));
                var debitor = new Debitor
                {
                    Id = "100010000",
                    ShortName = "Muster",
                    LegalEntityType = "legal_person",
                    Banks = new System.Collections.Generic.List<DatevBank> { new DatevBank { Iban = "DE02120300000000202051" } }
                };

                var response = api.UpdateSingleDebitorByID("C-4711", "20250101", debitor.Id, debitor);

                Assert.Equal(204, response.StatusCode);
                var seen = server.Requests.Single();
                Assert.Equal("PUT", seen.Method);
                var sent = Newtonsoft.Json.Linq.JObject.Parse(seen.Body);
                Assert.Equal("Muster", (string)sent["short_name"]);
                Assert.Equal("legal_person", (string)sent["legal_entity_type"]);
                Assert.Equal("DE02120300000000202051", (string)sent["banks"][0]["iban"]);
                Assert.Null(sent["account_number"]);
                Assert.Null(sent["addresses"]);
            }
        }

        [Fact]
        public void ErrorStatusIsHandedBackWithTheServicesErrorBody()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer("GET", Debitors + "999990000", 404,
                    "{\"error_description\":\"Debitor nicht gefunden\",\"additional_messages\":[{\"description\":\"id 999990000\"}]}");
                var api = new DatevBusinessPartnersApi(new DatevApiClient(server.AccountingBase, "u", "p"));

                var response = api.GetDebitorByID("C-4711", "20250101", "999990000", null, "all");

                Assert.Equal(404, response.StatusCode);
                Assert.Equal(System.Net.HttpStatusCode.NotFound, response.CompleteResponse.StatusCode);
                var error = JsonConvert.DeserializeObject<ErrorMessage>(response.CompleteResponse.Content);
                Assert.Equal("Debitor nicht gefunden", error.ErrorDescription);
                Assert.Equal("id 999990000", error.AdditionalMessages.Single().Description);
            }
        }

        [Fact]
        public void MissingClientIdIsRefusedBeforeAnyRequest()
        {
            using (var server = new LoopbackServer())
            {
                var api = new DatevGeneralLedgerAccountsApi(new DatevApiClient(server.AccountingBase, "u", "p"));

                var ex = Assert.Throws<ApiException>(() => api.GetGeneralLedgerAccountsByClientID(null, "20250101"));

                Assert.Equal(400, ex.ErrorCode);
                Assert.Empty(server.Requests);
            }
        }

        [Fact]
        public void UnreachableServiceGivesAResponseWithoutStatus()
        {
            int port;
            using (var probe = new LoopbackServer()) port = probe.Port;
            var api = new DatevGeneralLedgerAccountsApi(new DatevApiClient("http://127.0.0.1:" + port + "/datev/api/accounting/v1", "u", "p"));

            var response = api.GetGeneralLedgerAccountsByClientID("C-4711", "20250101");

            Assert.Equal(0, response.StatusCode);
            Assert.NotNull(response.CompleteResponse.ErrorException);
            Assert.Null(response.Data);
        }
    }
}
