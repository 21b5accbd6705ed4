using System;
using System.Data.Odbc;
using Dralalio;
using Dralalio.ApproveService;
using UAManagement.Server;
using Xunit;

namespace Approval.Tests
{
    // Escalation levels as the workflow designer's level overview (016 DlgStufenUebersicht,
    // DlgNeueEskalationsStufe) edits and deletes them through the approval server of ApprovalServer.
    public sealed class EscalationLevelTests : IClassFixture<ApprovalServer>, IDisposable
    {
        readonly ApprovalServer server;

        public EscalationLevelTests(ApprovalServer server)
        {
            this.server = server;
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        public void Dispose()
        {
            System.Data.SqlClient.SqlConnection.ClearAllPools();
        }

        IApproveService Service()
        {
            string sError;
            using (OdbcConnection con = server.Open())
            {
                IApproveService service = WorkflowManager.GetApproveService(Server.GetByType(WCFServerType.WCFApproveServer, con), out sError);
                Assert.True(service != null, sError);
                return service;
            }
        }

        // A level without actions, edited and then deleted: both writes succeed and are reported
        // as done.
        [Fact]
        public void EditAndDeleteOfAnEscalationLevelReportSuccess()
        {
            IApproveService service = Service();
            string workflow = Guid.NewGuid().ToString("N");
            var data = new EscalationlevelData { ID = Guid.NewGuid().ToString("N"), WFID = workflow, DESCRIPTION = "Stufe 1", ESCALATIONLEVEL = 1, ESCALATIONTICKS = TimeSpan.FromHours(24).Ticks };
            Assert.NotNull(service.WFD_EscalationLevel_Add(data, new EscalationAction[0]));

            data.DESCRIPTION = "Stufe 1 geändert";
            Assert.True(service.WFD_EscalationLevel_Edit(data, new EscalationAction[0]).Result);

            Assert.True(service.WFD_EscalationLevel_Delete(data).Result);
            using (OdbcConnection con = server.Open())
                Assert.Equal(0, Convert.ToInt32(ApprovalServer.Scalar(con, "select count(*) from WFESCALATIONLEVELS where WFID=?", workflow)));
        }
    }
}
