// Part of the SQL Server stand-in: the program. It serves TDS on a loopback port until it is
// stopped; each session makes the tables of the workflow persistence store in the MariaDB
// database it is given if they are missing:
//   mono SqlServerStandIn.exe [port] [ODBC connection string]
// The port defaults to 14330, the database to the DSN named by UNIDES_DB (else "unides"). The
// approval server reaches it through UAService.config [Persistence] HostInstance, e.g.
// "Initial Catalog=Persistence;127.0.0.1,14330".
using System;
using System.Data.Odbc;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>The persistence store's tables, as the instance store and the approval server
        /// use them (InstancesTable, RunnableInstancesTable, LockOwnersTable).</summary>
        static readonly string[] Schema =
        {
            @"create table if not exists InstancesTable (
                SurrogateInstanceId bigint not null auto_increment primary key,
                Id varchar(36) not null unique,
                WorkflowHostType varchar(400) null,
                State longblob null,
                LockOwnerId varchar(36) null,
                IsCompleted tinyint not null default 0,
                Version bigint not null default 1,
                LastUpdated datetime null)",
            @"create table if not exists RunnableInstancesTable (
                SurrogateInstanceId bigint not null primary key,
                WorkflowHostType varchar(400) null,
                RunnableTime datetime not null)",
            @"create table if not exists LockOwnersTable (
                SurrogateLockOwnerId bigint not null auto_increment primary key,
                Id varchar(36) not null unique,
                WorkflowHostType varchar(400) null,
                MachineName varchar(128) null,
                LockExpiration datetime null)"
        };

        public static string DefaultOdbc
        {
            get { return "DSN=" + (Environment.GetEnvironmentVariable("UNIDES_DB") ?? "unides") + ";UID=;PWD="; }
        }

        /// <summary>Makes the tables if they are missing.</summary>
        public static void CreateTables(OdbcConnection con)
        {
            foreach (string ddl in Schema)
                using (var cmd = new OdbcCommand(ddl, con))
                    cmd.ExecuteNonQuery();
        }

        /// <summary>Starts serving on the port.</summary>
        public static TdsServer Start(int port, string odbcConnectionString)
        {
            var server = new TdsServer(port, odbcConnectionString);
            server.Start();
            return server;
        }

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
            string odbc = args.Length > 1 ? args[1] : DefaultOdbc;
            TdsServer server = Start(port, odbc);
            Console.WriteLine("SQL Server stand-in on 127.0.0.1,{0} over {1}", server.Port, odbc);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
