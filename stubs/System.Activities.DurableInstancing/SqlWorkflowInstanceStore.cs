// Stand-in for System.Activities.DurableInstancing.SqlWorkflowInstanceStore: the instance store
// the approval server gives each WorkflowApplication. It answers the persistence commands
// (instance owners with their workflow host type, save, load, load the next runnable instance)
// with SQL over System.Data.SqlClient on the connection string the server builds from
// UAService.config [Persistence], in the tables the server's own consistency check reads
// ([System.Activities.DurableInstancing].[InstancesTable], [RunnableInstancesTable]) plus
// [LockOwnersTable]. An instance saved with a pending timer gets a row in RunnableInstancesTable;
// an owner of the same host type is signalled HasRunnableWorkflowEvent when its time has come.
// Instance locks are not enforced (the server serializes its loads itself).
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Runtime.DurableInstancing;
using System.Threading;
using System.Xml.Linq;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.30319.0")]
[assembly: AssemblyTitle("System.Activities.DurableInstancing (stand-in)")]

namespace System.Activities.DurableInstancing
{
    public enum InstanceCompletionAction
    {
        DeleteNothing = 0,
        DeleteAll = 1
    }

    public enum InstanceLockedExceptionAction
    {
        NoRetry = 0,
        BasicRetry = 1,
        AggressiveRetry = 2
    }

    public enum InstanceEncodingOption
    {
        None = 0,
        GZip = 1
    }

    public sealed class SqlWorkflowInstanceStore : InstanceStore
    {
        const string Schema = "[System.Activities.DurableInstancing]";
        static readonly XNamespace Properties = XNamespace.Get("urn:schemas-microsoft-com:System.Activities/4.0/properties");
        static readonly XName WorkflowHostType = Properties.GetName("WorkflowHostType");
        static readonly XName WorkflowState = Properties.GetName("Workflow");
        static readonly XName TimerExpirationTime = Properties.GetName("TimerExpirationTime");

        sealed class Owner
        {
            internal InstanceOwner InstanceOwner;
            internal string HostType;
            internal bool Watching;
        }

        readonly Dictionary<Guid, Owner> owners = new Dictionary<Guid, Owner>();
        Timer detection;

        public SqlWorkflowInstanceStore() : this(null) { }

        public SqlWorkflowInstanceStore(string connectionString)
        {
            ConnectionString = connectionString;
            InstanceCompletionAction = InstanceCompletionAction.DeleteAll;
            InstanceLockedExceptionAction = InstanceLockedExceptionAction.NoRetry;
            HostLockRenewalPeriod = TimeSpan.FromSeconds(30);
            RunnableInstancesDetectionPeriod = TimeSpan.FromSeconds(5);
        }

        public string ConnectionString { get; set; }
        public InstanceCompletionAction InstanceCompletionAction { get; set; }
        public InstanceLockedExceptionAction InstanceLockedExceptionAction { get; set; }
        public InstanceEncodingOption InstanceEncodingOption { get; set; }
        public TimeSpan HostLockRenewalPeriod { get; set; }
        public TimeSpan RunnableInstancesDetectionPeriod { get; set; }
        public bool EnqueueRunCommands { get; set; }
        public int MaxConnectionRetries { get; set; }

        #region commands

        protected internal override bool TryCommand(InstancePersistenceContext context, InstancePersistenceCommand command, TimeSpan timeout)
        {
            if (command is CreateWorkflowOwnerCommand)
                return CreateOwner(context, (CreateWorkflowOwnerCommand)command);
            if (command is DeleteWorkflowOwnerCommand)
                return DeleteOwner(context);
            if (command is SaveWorkflowCommand)
                return Save(context, (SaveWorkflowCommand)command);
            if (command is LoadWorkflowCommand)
                return Load(context, context.InstanceView.InstanceId);
            if (command is TryLoadRunnableWorkflowCommand)
                return TryLoadRunnable(context);
            return false;
        }

        protected internal override IAsyncResult BeginTryCommand(InstancePersistenceContext context, InstancePersistenceCommand command, TimeSpan timeout, AsyncCallback callback, object state)
        {
            var result = new Done(state);
            try
            {
                result.Result = TryCommand(context, command, timeout);
            }
            catch (Exception e)
            {
                result.Error = e;
            }
            if (callback != null)
                callback(result);
            return result;
        }

        protected internal override bool EndTryCommand(IAsyncResult result)
        {
            var done = (Done)result;
            if (done.Error != null)
                throw done.Error;
            return done.Result;
        }

        sealed class Done : IAsyncResult
        {
            readonly object state;
            internal bool Result;
            internal Exception Error;

            internal Done(object state) { this.state = state; }

            public object AsyncState { get { return state; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        bool CreateOwner(InstancePersistenceContext context, CreateWorkflowOwnerCommand command)
        {
            Guid ownerId = Guid.NewGuid();
            string hostType = null;
            InstanceValue v;
            if (command.InstanceOwnerMetadata.TryGetValue(WorkflowHostType, out v) && v.Value != null)
                hostType = v.Value.ToString();
            Execute("insert into " + Schema + ".[LockOwnersTable] ([Id], [WorkflowHostType], [MachineName], [LockExpiration]) values (@Id, @WorkflowHostType, @MachineName, @LockExpiration)",
                "@Id", ownerId, "@WorkflowHostType", (object)hostType ?? DBNull.Value, "@MachineName", Environment.MachineName, "@LockExpiration", DateTime.UtcNow + HostLockRenewalPeriod);
            context.BindInstanceOwner(ownerId, Guid.NewGuid());
            var owner = new Owner { InstanceOwner = context.InstanceView.InstanceOwner, HostType = hostType };
            lock (owners)
                owners[ownerId] = owner;
            if (hostType != null)
            {
                context.BindEvent(HasRunnableWorkflowEvent.Value);
                owner.Watching = true;
                lock (owners)
                    if (detection == null)
                        detection = new Timer(_ => DetectRunnable(), null, TimeSpan.Zero, RunnableInstancesDetectionPeriod);
            }
            return true;
        }

        bool DeleteOwner(InstancePersistenceContext context)
        {
            Guid ownerId = context.InstanceView.InstanceOwner.InstanceOwnerId;
            lock (owners)
                owners.Remove(ownerId);
            Execute("update " + Schema + ".[InstancesTable] set [LockOwnerId] = null where [LockOwnerId] = @Id", "@Id", ownerId.ToString());
            Execute("delete from " + Schema + ".[LockOwnersTable] where [Id] = @Id", "@Id", ownerId);
            return true;
        }

        bool Save(InstancePersistenceContext context, SaveWorkflowCommand command)
        {
            Guid id = context.InstanceView.InstanceId;
            if (!context.InstanceView.IsBoundToLock)
                context.BindAcquiredLock(1);
            string deleteRunnable = "delete from " + Schema + ".[RunnableInstancesTable] where [SurrogateInstanceId] in (select [SurrogateInstanceId] from " + Schema + ".[InstancesTable] where [Id] = @Id)";
            if (command.CompleteInstance)
            {
                Execute(deleteRunnable, "@Id", id);
                if (InstanceCompletionAction == InstanceCompletionAction.DeleteAll)
                    Execute("delete from " + Schema + ".[InstancesTable] where [Id] = @Id", "@Id", id);
                else
                    Execute("update " + Schema + ".[InstancesTable] set [IsCompleted] = 1, [LockOwnerId] = null, [LastUpdated] = @Now where [Id] = @Id", "@Now", DateTime.UtcNow, "@Id", id);
                context.CompletedInstance();
                return true;
            }
            InstanceValue v;
            byte[] state = command.InstanceData.TryGetValue(WorkflowState, out v) ? v.Value as byte[] : null;
            string hostType = command.InstanceMetadataChanges.TryGetValue(WorkflowHostType, out v) && v.Value != null ? v.Value.ToString() : null;
            object lockOwner = command.UnlockInstance ? (object)DBNull.Value : context.InstanceView.InstanceOwner.InstanceOwnerId.ToString();
            int n = Execute("update " + Schema + ".[InstancesTable] set [State] = @State, [LockOwnerId] = @LockOwnerId, [LastUpdated] = @Now, [Version] = [Version] + 1 where [Id] = @Id",
                "@State", (object)state ?? DBNull.Value, "@LockOwnerId", lockOwner, "@Now", DateTime.UtcNow, "@Id", id);
            if (n == 0)
                Execute("insert into " + Schema + ".[InstancesTable] ([Id], [WorkflowHostType], [State], [LockOwnerId], [LastUpdated], [Version], [IsCompleted]) values (@Id, @WorkflowHostType, @State, @LockOwnerId, @Now, 1, 0)",
                    "@Id", id, "@WorkflowHostType", (object)hostType ?? DBNull.Value, "@State", (object)state ?? DBNull.Value, "@LockOwnerId", lockOwner, "@Now", DateTime.UtcNow);
            else if (hostType != null)
                Execute("update " + Schema + ".[InstancesTable] set [WorkflowHostType] = @WorkflowHostType where [Id] = @Id", "@WorkflowHostType", hostType, "@Id", id);
            Execute(deleteRunnable, "@Id", id);
            if (command.InstanceData.TryGetValue(TimerExpirationTime, out v) && v.Value is DateTime)
                Execute("insert into " + Schema + ".[RunnableInstancesTable] ([SurrogateInstanceId], [WorkflowHostType], [RunnableTime]) select [SurrogateInstanceId], [WorkflowHostType], @RunnableTime from " + Schema + ".[InstancesTable] where [Id] = @Id",
                    "@RunnableTime", (DateTime)v.Value, "@Id", id);
            foreach (KeyValuePair<XName, InstanceValue> m in command.InstanceMetadataChanges)
                context.WroteInstanceMetadataValue(m.Key, m.Value);
            var persisted = new Dictionary<XName, InstanceValue>();
            foreach (KeyValuePair<XName, InstanceValue> d in command.InstanceData)
                if ((d.Value.Options & InstanceValueOptions.WriteOnly) == 0)
                    persisted[d.Key] = d.Value;
            context.PersistedInstance(persisted);
            return true;
        }

        bool Load(InstancePersistenceContext context, Guid id)
        {
            byte[] state = null;
            string hostType = null;
            bool found = false;
            Query("select [State], [WorkflowHostType] from " + Schema + ".[InstancesTable] where [Id] = @Id", r =>
            {
                found = true;
                state = r.IsDBNull(0) ? null : (byte[])r.GetValue(0);
                hostType = r.IsDBNull(1) ? null : r.GetValue(1).ToString();
                return false;
            }, "@Id", id);
            if (!found || state == null)
                throw new InstanceNotReadyException(string.Format("Die Workflow-Instanz {0} ist im InstanceStore nicht vorhanden.", id));
            if (!context.InstanceView.IsBoundToLock)
                context.BindAcquiredLock(1);
            var data = new Dictionary<XName, InstanceValue>();
            data[WorkflowState] = new InstanceValue(state);
            var metadata = new Dictionary<XName, InstanceValue>();
            if (hostType != null)
                metadata[WorkflowHostType] = new InstanceValue(XName.Get(hostType));
            context.LoadedInstance(InstanceState.Initialized, data, metadata, null, null);
            return true;
        }

        bool TryLoadRunnable(InstancePersistenceContext context)
        {
            Owner owner;
            lock (owners)
                owners.TryGetValue(context.InstanceView.InstanceOwner.InstanceOwnerId, out owner);
            if (owner == null || owner.HostType == null)
                return true;
            string id = null;
            Query("select i.[Id] from " + Schema + ".[RunnableInstancesTable] r join " + Schema + ".[InstancesTable] i on i.[SurrogateInstanceId] = r.[SurrogateInstanceId] where r.[WorkflowHostType] = @WorkflowHostType and r.[RunnableTime] <= @Now order by r.[RunnableTime]",
                r => { id = r.GetValue(0).ToString(); return false; }, "@WorkflowHostType", owner.HostType, "@Now", DateTime.UtcNow);
            if (id == null)
                return true;
            context.BindInstance(new Guid(id));
            return Load(context, new Guid(id));
        }

        /// <summary>Signals each watching owner once when an instance of its host type is due.</summary>
        void DetectRunnable()
        {
            List<Owner> watching = new List<Owner>();
            lock (owners)
                foreach (Owner o in owners.Values)
                    if (o.Watching)
                        watching.Add(o);
            foreach (Owner o in watching)
            {
                try
                {
                    int count = 0;
                    Query("select count(*) from " + Schema + ".[RunnableInstancesTable] where [WorkflowHostType] = @WorkflowHostType and [RunnableTime] <= @Now",
                        r => { count = Convert.ToInt32(r.GetValue(0)); return false; }, "@WorkflowHostType", o.HostType, "@Now", DateTime.UtcNow);
                    if (count > 0)
                    {
                        o.Watching = false;
                        SignalEvent(HasRunnableWorkflowEvent.Value, o.InstanceOwner);
                    }
                }
                catch (Exception)
                {
                    // The store is not reachable right now; the next round tries again.
                }
            }
        }

        #endregion

        #region SQL

        /// <summary>The store's statements run on their own, outside any ambient transaction.</summary>
        string Connection
        {
            get { return new SqlConnectionStringBuilder(ConnectionString) { Enlist = false }.ConnectionString; }
        }

        int Execute(string sql, params object[] parameters)
        {
            using (var con = new SqlConnection(Connection))
            {
                con.Open();
                using (SqlCommand cmd = Command(con, sql, parameters))
                    return cmd.ExecuteNonQuery();
            }
        }

        void Query(string sql, Func<SqlDataReader, bool> row, params object[] parameters)
        {
            using (var con = new SqlConnection(Connection))
            {
                con.Open();
                using (SqlCommand cmd = Command(con, sql, parameters))
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read() && row(r)) { }
            }
        }

        static SqlCommand Command(SqlConnection con, string sql, object[] parameters)
        {
            var cmd = new SqlCommand(sql, con);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
                cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
            return cmd;
        }

        #endregion
    }
}
