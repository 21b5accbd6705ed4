using System;
using System.Data.Odbc;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text.RegularExpressions;
using common_cs;
using Dralalio.Context;
using Dralalio.UACommonUD;
using UAManagement.Server;
using Tests.Shared;

namespace Approval.Tests
{
    // The approval server as its hosts (ApproveServCon, ApproveServer) run it, behind the licence
    // gate: the service object from BehindTheGate on a WSHttpBinding endpoint of this machine,
    // registered in the approval server's SYS_SERVER row (moved to 127.0.0.1 and a free port for
    // the run, restored afterwards, or removed when the run made it) with its sign of life. Its
    // persistence store is the SQL Server stand-in that UAService.config [WCFApproveServer] names
    // (started here if it is not running). UAService.config is one file per machine
    // (/usr/share/TORDALIO): runs on one machine take turns with config/install.sh and the tests
    // under flock /tmp/tordalio.lock, since the port and workflow folder are read from it.
    // The workflow building blocks are seeded by the product's own updater step when missing.
    public sealed class ApprovalServer : IDisposable
    {
        public readonly CSystemContext Context;
        readonly ServiceHost host;
        readonly SqlServerStandIn.TdsServer sql;
        readonly string serverId, oldHost;
        readonly int oldPort;
        readonly bool created;
        readonly System.Timers.Timer alive;

        public ApprovalServer()
        {
            Context = BehindTheGate.SystemContext();
            string connStr = Types.CWFDataHelper.GetPersistenceConnStr(new DBWCFJobServerData(WCFServerType.WCFApproveServer));
            int sqlPort = int.Parse(Regex.Match(connStr, @"Data Source=[^,;]*,(\d+)").Groups[1].Value);
            if (!Listening(sqlPort))
                sql = SqlServerStandIn.Program.Start(sqlPort, Context.Data.DBContext.ConnStrUD);

            SeedWorkflowBuildingBlocks();

            BehindTheGate.SystemUser(Context);
            object service = BehindTheGate.ApprovalService(Context);
            int port = FreePort();
            using (var con = Open())
            {
                ServerInfo info = UAManagement.Server.Server.GetByType(WCFServerType.WCFApproveServer, con);
                created = info.Error != null;
                if (created)
                    info = UAWCF.AddServerDefaultEntry(WCFServerType.WCFApproveServer, con);
                serverId = info.ID;
                oldHost = info.HOST;
                oldPort = info.PORT;
                Exec(con, "update SYS_SERVER set HOST=?, PORT=?, SECURITY=0 where SERVER_ID=?", "127.0.0.1", port, serverId);
            }
            // as ApproveServCon builds its endpoint
            var binding = new WSHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MessageEncoding = WSMessageEncoding.Text;
            binding.Security.Mode = SecurityMode.None;
            host = new ServiceHost(service);
            // Faults carry the server's exception, so that a failing run says where it failed.
            host.Description.Behaviors.Find<ServiceBehaviorAttribute>().IncludeExceptionDetailInFaults = true;
            host.AddServiceEndpoint(typeof(ApproveService.IApproveService), binding, new Uri("http://127.0.0.1:" + port + "/ApproveService/approve"));
            host.Open();
            alive = ApproveService.ApproveService.StartReportingAlive(serverId, Context.Data.DBContext.ConnStrUD, Context.Data.DBContext.DbType);
        }

        public void Dispose()
        {
            alive.Dispose();
            host.Close();
            using (var con = Open())
                if (created)
                    Exec(con, "delete from SYS_SERVER where SERVER_ID=?", serverId);
                else
                    Exec(con, "update SYS_SERVER set HOST=?, PORT=? where SERVER_ID=?", oldHost, oldPort, serverId);
            if (sql != null)
                sql.Dispose();
        }

        // A workflow "one approver, then file to the sender" from the seeded blank template
        // ("Freigabe " + tag), started by the sender for a capture document ("do" + tag) in a folder
        // of a stack of its own; it waits for the approver.
        public Guid StartWorkflow(string tag, string sender, string approver)
        {
            string stack = "st" + tag, folder = "fo" + tag, doc = "do" + tag, name = "Freigabe " + tag;
            using (OdbcConnection con = Open())
            {
                Exec(con, "insert into SYS_STAPEL (ID, NAME, MODUL, ERSTELLT, ERSTELLER) values (?, ?, 1, now(), ?)", stack, "Eingang " + tag, sender);
                Exec(con, "insert into SYS_MAPPEN (ID, NAME, STAPEL_ID, POS, ERSTELLT, ERSTELLER) values (?, ?, ?, 1, now(), ?)", folder, "Mappe " + tag, stack, sender);
                Exec(con, "insert into SYS_DMS_HEFT (ID, NAME, MAPPEN_ID, STAPEL_ID, POS, ERSTELLT, ERSTELLER) values (?, ?, ?, ?, 1, now(), ?)", doc, "Rechnung " + tag, folder, stack, sender);
            }
            var client = new Dralalio.WorkflowManager(Context);
            Xunit.Assert.Equal(0, client.BuildApproveWF(new[] { approver }, name, sender, sender, "Unides", 0, false));
            Dralalio.ApproveService.StartWorkflowResult started = client.GetApproveService().StartWorkflowFromId(-1, 0, 0, 1, sender, "su@example.org", doc,
                CHelpers.GetLastRevisionIdFromWorkflowName(name, Context), "Bitte freigeben", "", "");
            Xunit.Assert.Equal(Dralalio.ApproveService.StartWorkflowResult.WorkflowError.NONE, started.Error);
            return started.WFID;
        }

        public OdbcConnection Open()
        {
            var con = new OdbcConnection(Context.Data.DBContext.ConnStrUD);
            con.Open();
            return con;
        }

        public static int Exec(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v ?? DBNull.Value);
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(OdbcConnection con, string sql, params object[] values)
        {
            using (var cmd = new OdbcCommand(sql, con))
            {
                foreach (object v in values)
                    cmd.Parameters.AddWithValue("", v ?? DBNull.Value);
                object o = cmd.ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
        }

        static bool Listening(int port)
        {
            try
            {
                using (var c = new TcpClient())
                {
                    c.Connect(IPAddress.Loopback, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The MySQL step of the product's database updater that stores the workflow building
        // blocks (templates and steps the approval server builds workflows from).
        void SeedWorkflowBuildingBlocks()
        {
            using (var con = Open())
                if (Convert.ToInt32(Scalar(con, "select count(*) from WFGENERATEDEFS where NAME='BLANKTEMPLATE'")) > 0)
                    return;
            RunUpdaterStep("Create_WFGenerateDefs_MYSQL");
        }

        // One step of the product's database updater (CL1_UID_Updater), run on this database as
        // the updater runs it.
        public void RunUpdaterStep(string step)
        {
            var cc = new L1.L1_CConnectionContext();
            cc.Init(null, null);
            var l1 = new Dralalio.L1.CL1(cc);
            l1.OpenDbUnides(Context.Data.DBContext.ConnStrUD);
            typeof(Dralalio.L1.CL1_UID_Updater).GetMethod(step, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(new Dralalio.L1.CL1_UID_Updater(), new object[] { l1 });
        }
    }
}
