using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarlaTix.Tests
{
    // The workflow service (/api/wf) through the host's pipeline, signed in behind the licence gate
    // (WebApi): one test per controller with a read and a write on data made here, then the error
    // paths the controllers check. The workflow inbox and document access go to the approval
    // server, which these tests do not start (its service does not serve the inbox operations the
    // web calls, such as GetRunningWorkflows): those actions answer with the code's message that the
    // server is not available.
    public sealed class WorkflowServiceTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public WorkflowServiceTests(WebApi api)
        {
            _api = api;
        }

        [Fact]
        public void WorkflowListsKeepTheirColumnsAndTheInboxNeedsTheApprovalServer()
        {
            string token = WebApi.Token(WebApi.NewUserWithoutRights());

            _api.Post(token, "api/wf/workflows/savewfcolumnorder?nGridType=1&sColOrder=BETREFF;ABSENDER;DATUM", "");
            _api.Post(token, "api/wf/workflows/setrunningworkflowExtraColumns?extracolumnstring=Lieferant:4", "");

            Assert.Equal(new[] { "BETREFF", "ABSENDER", "DATUM" }, _api.Get(token, "api/wf/workflows/getwfcolumnorder?nGridType=1").Json["ResultObjectCollection"].Select(c => (string)c));
            JToken column = _api.Get(token, "api/wf/workflows/getrunningworkflowExtraColumns").Json["ResultObject"].Single();
            Assert.Equal("Lieferant", (string)column["key"]);
            Assert.Equal(4, (int)column["ext_art"]);
            Assert.False((bool)_api.Get(token, "api/wf/workflows/checkWorkflowIdExists?WFID=" + Guid.NewGuid().ToString("N")).Json["Result"]);
            Assert.Equal("Der WorkflowServer steht nicht zur Verfügung oder hat die falsche Version.",
                (string)_api.Get(token, "api/wf/workflows/getrunningworkflows").Json["Error"]["ErrorMsg"]);
        }

        [Fact]
        public void ViewerKeepsTheSettingsOfTheUser()
        {
            string token = WebApi.Token(WebApi.NewUserWithoutRights());

            _api.Put(token, "api/wf/WFDocViewer/SetStdViewMode?zoomMode=1", "");
            _api.Put(token, "api/wf/WFDocViewer/SetPdfPrintOptions", new { pdfPrintAnno = false, pdfPrintIndex = true, pdfPrintDMS = false });

            Assert.Equal("1", _api.Get(token, "api/wf/WFDocViewer/GetStdViewMode").Body);
            JToken options = _api.Get(token, "api/wf/WFDocViewer/GetPdfPrintOptions").Json;
            Assert.True((bool)options["pdfPrintIndex"]);
            Assert.False((bool)options["pdfPrintAnno"]);
            Assert.Equal("[]", _api.Get(token, "api/wf/WFDocViewer/GetCustomStampInfos").Body);
        }
    }
}
