using System;
using System.Data.Odbc;
using Dralalio;
using Dralalio.ApproveService;
using UAManagement.Server;
using Xunit;

namespace Approval.Tests
{
    // Escalation levels as the workflow designer's level overview (016 DlgStufenUebersicht,
    // DlgNeueEskalationsStufe) edits and deletes them through the approval server of ApprovalServer,
    // and the database updater's step for their notify action's table.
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

        // The updater step that adds the notify escalation's "send as collective mail" column, run
        // on this (MySQL) database while the table lacks the column: the column is there after it.
        [Fact]
        public void UpdaterStepExecuteAsSammelMail_AddsTheColumnOnMySql()
        {
            const string column = "select count(*) from information_schema.COLUMNS where TABLE_SCHEMA=database() and TABLE_NAME='wfnotify_escalation' and COLUMN_NAME='EXECUTE_AS_SAMMELMAIL'";
            using (OdbcConnection con = server.Open())
                ApprovalServer.Exec(con, "alter table WFNOTIFY_ESCALATION drop column EXECUTE_AS_SAMMELMAIL");
            try
            {
                server.RunUpdaterStep("AlterTable_WFNOTIFY_ESCALATION_AddColumn_EXECUTE_AS_SAMMELMAIL");
                using (OdbcConnection con = server.Open())
                    Assert.Equal(1, Convert.ToInt32(ApprovalServer.Scalar(con, column)));
            }
            finally
            {
                // the column as db/schema.sql has it
                using (OdbcConnection con = server.Open())
                {
                    ApprovalServer.Exec(con, "alter table WFNOTIFY_ESCALATION add column if not exists EXECUTE_AS_SAMMELMAIL int not null default 0");
                    ApprovalServer.Exec(con, "alter table WFNOTIFY_ESCALATION modify EXECUTE_AS_SAMMELMAIL int not null default 0");
                }
            }
        }
    }
}
