using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarlaTix.Tests
{
    // The job service (/api/job) through the host's pipeline, signed in behind the licence gate
    // (WebApi). Sending, taking and starting jobs goes to the job server, which this machine does
    // not run: those actions answer with the code's message that there is no connection to it.
    public sealed class JobServiceTests : IClassFixture<WebApi>
    {
        readonly WebApi _api;
        readonly string _su = WebApi.Token("SU");

        public JobServiceTests(WebApi api)
        {
            _api = api;
        }

        [Fact]
        public void DocumentsAtWorkInAJobAreListedForTheirStackAndJobsNeedTheJobServer()
        {
            CaptureDoc doc = _api.NewCaptureDocument(_su, WebApi.Png(40, 60));
            string job = Guid.NewGuid().ToString("N");
            WebApi.Sql("update SYS_DMS_HEFT set WORKING_JOB_ID = ? where ID = ?", job, doc.DocId);

            JArray working = (JArray)_api.Get(_su, "api/job/main/getworkingautojobs?sStackID=" + doc.StackId).Json["ResultObjectCollection"];

            Assert.Contains(working, j => (string)j["WORKING_JOB_ID"] == job && (int)j["NODE_TYPE"] == 1);
            JToken test = _api.Get(_su, "api/job/main/testJobServerConnection").Json;
            Assert.False((bool)test["ResultObject"]);
            Assert.Equal("Keine Verbindung zum Job-Server!", (string)test["Error"]["ErrorMsg"]);
            Assert.Equal("Keine Verbindung zum Job-Server!", (string)_api.Get(_su, "api/job/main/getsendablejobs?nJobModul=0").Json["Error"]["ErrorMsg"]);
        }
    }
}
