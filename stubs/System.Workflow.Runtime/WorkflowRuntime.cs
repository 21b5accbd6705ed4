// Stand-in for WF3's System.Workflow.Runtime (see the project file): the workflow runtime the job
// server builds in its constructor (WorkflowFactory.GetWorkFlowRuntime) with the members it
// calls. It keeps its services and the workflow instances it creates and raises the runtime's
// events for them. Running a workflow's activities is the engine's work, which is not here: an
// instance that is started reports Started and then ends as Terminated with that reason (the
// compiled job workflows are not in the tree, so DoJob ends before this anyway).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Workflow.Runtime
{
    public class WorkflowRuntime
    {
        private readonly List<object> _services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> _instances = new Dictionary<Guid, WorkflowInstance>();

        public event EventHandler<WorkflowEventArgs> WorkflowCreated;
        public event EventHandler<WorkflowEventArgs> WorkflowStarted;
        public event EventHandler<WorkflowEventArgs> WorkflowIdled;
        public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;
        public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;
        public event EventHandler<WorkflowEventArgs> WorkflowAborted;
        public event EventHandler<WorkflowSuspendedEventArgs> WorkflowSuspended;
        public event EventHandler<WorkflowEventArgs> WorkflowResumed;
        public event EventHandler<WorkflowEventArgs> WorkflowPersisted;
        public event EventHandler<WorkflowEventArgs> WorkflowUnloaded;
        public event EventHandler<WorkflowEventArgs> WorkflowLoaded;
        public event EventHandler<WorkflowRuntimeEventArgs> Stopped;

        public bool IsStarted { get; private set; }

        public void AddService(object service)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            lock (_services)
            {
                if (_services.Contains(service))
                    throw new InvalidOperationException(string.Format("Service {0} has already been added.", service.GetType()));
                _services.Add(service);
            }
        }

        public T GetService<T>()
        {
            lock (_services)
            {
                return _services.OfType<T>().FirstOrDefault();
            }
        }

        public void StartRuntime()
        {
            if (IsStarted)
                return;
            IsStarted = true;
        }

        public void StopRuntime()
        {
            if (!IsStarted)
                return;
            IsStarted = false;
            lock (_instances)
                _instances.Clear();
            Stopped?.Invoke(this, new WorkflowRuntimeEventArgs(false));
        }

        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
        {
            return CreateWorkflow(workflowType, namedArgumentValues, Guid.NewGuid());
        }

        /// <summary>
        /// The workflow's root activity with each named argument set to the public property of
        /// that name (a name the workflow has no settable property for is an error).
        /// </summary>
        public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues, Guid instanceId)
        {
            if (workflowType == null)
                throw new ArgumentNullException("workflowType");
            if (!typeof(Activity).IsAssignableFrom(workflowType))
                throw new ArgumentException(string.Format("{0} is not a workflow type.", workflowType), "workflowType");
            if (!IsStarted)
                StartRuntime();

            Activity root = (Activity)Activator.CreateInstance(workflowType);
            if (namedArgumentValues != null)
            {
                foreach (KeyValuePair<string, object> arg in namedArgumentValues)
                {
                    PropertyInfo prop = workflowType.GetProperty(arg.Key, BindingFlags.Public | BindingFlags.Instance);
                    if (prop == null || !prop.CanWrite)
                        throw new ArgumentException(string.Format("The workflow {0} has no public settable property named {1}.", workflowType, arg.Key), "namedArgumentValues");
                    prop.SetValue(root, arg.Value, null);
                }
            }

            WorkflowInstance instance = new WorkflowInstance(this, instanceId, root);
            lock (_instances)
            {
                if (_instances.ContainsKey(instanceId))
                    throw new InvalidOperationException(string.Format("A workflow with the id {0} already exists.", instanceId));
                _instances.Add(instanceId, instance);
            }
            WorkflowCreated?.Invoke(this, new WorkflowEventArgs(instance));
            return instance;
        }

        public WorkflowInstance GetWorkflow(Guid instanceId)
        {
            lock (_instances)
            {
                WorkflowInstance instance;
                if (!_instances.TryGetValue(instanceId, out instance))
                    throw new InvalidOperationException(string.Format("The workflow {0} is not known to the runtime.", instanceId));
                return instance;
            }
        }

        internal void OnStarted(WorkflowInstance instance)
        {
            WorkflowStarted?.Invoke(this, new WorkflowEventArgs(instance));
        }

        internal void OnResumed(WorkflowInstance instance)
        {
            WorkflowResumed?.Invoke(this, new WorkflowEventArgs(instance));
        }

        internal void OnTerminated(WorkflowInstance instance, Exception reason)
        {
            lock (_instances)
                _instances.Remove(instance.InstanceId);
            WorkflowTerminated?.Invoke(this, new WorkflowTerminatedEventArgs(instance, reason));
        }
    }

    public sealed class WorkflowInstance
    {
        private readonly WorkflowRuntime _runtime;
        private readonly Activity _root;
        private bool _started;

        internal WorkflowInstance(WorkflowRuntime runtime, Guid instanceId, Activity root)
        {
            _runtime = runtime;
            InstanceId = instanceId;
            _root = root;
        }

        public Guid InstanceId { get; private set; }

        public void Start()
        {
            if (_started)
                throw new InvalidOperationException(string.Format("The workflow {0} has already been started.", InstanceId));
            _started = true;
            _runtime.OnStarted(this);
            _runtime.OnTerminated(this, new NotSupportedException(string.Format(
                "Die Aktivitäten des Workflows {0} können hier nicht ausgeführt werden: die WF3-Laufzeit ist nur ein Platzhalter.", _root.GetType())));
        }

        public void Resume()
        {
            _runtime.OnResumed(this);
        }

        public void Terminate(string error)
        {
            _runtime.OnTerminated(this, new Exception(error));
        }
    }

    public class WorkflowRuntimeEventArgs : EventArgs
    {
        internal WorkflowRuntimeEventArgs(bool isStarted)
        {
            IsStarted = isStarted;
        }

        public bool IsStarted { get; private set; }
    }

    public class WorkflowEventArgs : EventArgs
    {
        internal WorkflowEventArgs(WorkflowInstance instance)
        {
            WorkflowInstance = instance;
        }

        public WorkflowInstance WorkflowInstance { get; private set; }
    }

    public class WorkflowCompletedEventArgs : WorkflowEventArgs
    {
        internal WorkflowCompletedEventArgs(WorkflowInstance instance, Dictionary<string, object> outputParameters)
            : base(instance)
        {
            OutputParameters = outputParameters;
        }

        public Dictionary<string, object> OutputParameters { get; private set; }
    }

    public class WorkflowSuspendedEventArgs : WorkflowEventArgs
    {
        internal WorkflowSuspendedEventArgs(WorkflowInstance instance, string error)
            : base(instance)
        {
            Error = error;
        }

        public string Error { get; private set; }
    }

    public class WorkflowTerminatedEventArgs : WorkflowEventArgs
    {
        internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception)
            : base(instance)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}

namespace System.Workflow.Runtime.Hosting
{
    /// <summary>
    /// WF3's persistence of workflow instances in SQL Server (no SQL Server can be had here). The
    /// job server adds it only when persistence is switched on, which it never is
    /// (WorkflowFactory is called with false); it keeps its connection string.
    /// </summary>
    public class SqlWorkflowPersistenceService
    {
        public SqlWorkflowPersistenceService(string connectionString, bool unloadOnIdle, TimeSpan instanceOwnershipDuration, TimeSpan loadingInterval)
        {
            _connectionString = connectionString;
        }

        private readonly string _connectionString;
    }
}

namespace System.Workflow.Runtime.Tracking
{
    /// <summary>
    /// WF3's tracking into SQL Server; as above, added only when tracking is switched on, which it
    /// never is. It keeps its connection string.
    /// </summary>
    public class SqlTrackingService
    {
        public SqlTrackingService(string connectionString)
        {
            _connectionString = connectionString;
        }

        private readonly string _connectionString;
    }
}
