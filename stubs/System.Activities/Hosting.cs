// Stand-in for System.Activities: WorkflowApplication, the host of one workflow instance, as the
// approval server drives it: run with input arguments, go idle on bookmarks, persist and unload
// through an instance store (PersistableIdle -> Unload), load again by id or as the store's next
// runnable instance, resume bookmarks, report Completed/Aborted/Idle/Unloaded. The instance
// store is talked to with the framework's persistence commands (DurableInstancing.cs), so any
// InstanceStore that answers them works.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.DurableInstancing;
using System.Xml.Linq;
using System.Activities.DurableInstancing;
using System.Activities.Hosting;
using System.Activities.Runtime;
using System.Activities.Tracking;

namespace System.Activities.Hosting
{
    public abstract class WorkflowInstance
    {
        protected WorkflowInstance(Activity workflowDefinition)
        {
            if (workflowDefinition == null)
                throw new ArgumentNullException("workflowDefinition");
            WorkflowDefinition = workflowDefinition;
        }

        public abstract Guid Id { get; }

        public Activity WorkflowDefinition { get; private set; }
    }

    public class WorkflowInstanceExtensionManager
    {
        readonly List<object> singletons = new List<object>();
        readonly List<Func<object>> providers = new List<Func<object>>();
        bool readOnly;

        public WorkflowInstanceExtensionManager() { }

        public virtual void Add(object singletonExtension)
        {
            if (singletonExtension == null)
                throw new ArgumentNullException("singletonExtension");
            if (readOnly)
                throw new InvalidOperationException("Die Erweiterungen sind schon festgelegt.");
            singletons.Add(singletonExtension);
        }

        public virtual void Add<T>(Func<T> extensionCreationFunction) where T : class
        {
            if (extensionCreationFunction == null)
                throw new ArgumentNullException("extensionCreationFunction");
            if (readOnly)
                throw new InvalidOperationException("Die Erweiterungen sind schon festgelegt.");
            providers.Add(() => extensionCreationFunction());
        }

        public void MakeReadOnly() { readOnly = true; }

        internal IEnumerable<object> Create()
        {
            var all = new List<object>(singletons);
            foreach (Func<object> p in providers)
                all.Add(p());
            return all;
        }
    }

    public interface IWorkflowInstanceExtension
    {
        IEnumerable<object> GetAdditionalExtensions();
        void SetInstance(WorkflowInstanceProxy instance);
    }

    public sealed class WorkflowInstanceProxy
    {
        internal readonly ActivityExecutor Executor;
        readonly WorkflowApplication host;

        internal WorkflowInstanceProxy(ActivityExecutor executor, WorkflowApplication host)
        {
            Executor = executor;
            this.host = host;
        }

        public Guid Id { get { return Executor.InstanceId; } }

        public Activity WorkflowDefinition { get { return Executor.Root; } }

        public IAsyncResult BeginResumeBookmark(Bookmark bookmark, object value, AsyncCallback callback, object state)
        {
            var r = new CompletedResult(host.ResumeBookmark(bookmark, value), state);
            if (callback != null)
                callback(r);
            return r;
        }

        public BookmarkResumptionResult EndResumeBookmark(IAsyncResult result)
        {
            return ((CompletedResult)result).Result;
        }

        sealed class CompletedResult : IAsyncResult
        {
            internal readonly BookmarkResumptionResult Result;
            readonly object state;

            internal CompletedResult(BookmarkResumptionResult result, object state)
            {
                Result = result;
                this.state = state;
            }

            public object AsyncState { get { return state; } }
            public System.Threading.WaitHandle AsyncWaitHandle { get { return new System.Threading.ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public sealed class BookmarkInfo
    {
        internal BookmarkInfo(string bookmarkName, string ownerDisplayName)
        {
            BookmarkName = bookmarkName;
            OwnerDisplayName = ownerDisplayName;
        }

        public string BookmarkName { get; private set; }
        public string OwnerDisplayName { get; private set; }
    }
}

namespace System.Activities
{
    public enum PersistableIdleAction
    {
        None = 0,
        Unload = 1,
        Persist = 2
    }

    public class WorkflowApplicationEventArgs : EventArgs
    {
        readonly IEnumerable<object> extensions;

        internal WorkflowApplicationEventArgs(Guid instanceId, IEnumerable<object> extensions)
        {
            InstanceId = instanceId;
            this.extensions = extensions ?? new object[0];
        }

        public Guid InstanceId { get; private set; }

        public IEnumerable<T> GetInstanceExtensions<T>() where T : class
        {
            var list = new List<T>();
            foreach (object e in extensions)
                if (e is T) list.Add((T)e);
            return list;
        }
    }

    public class WorkflowApplicationCompletedEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationCompletedEventArgs(Guid instanceId, IEnumerable<object> extensions, ActivityInstanceState state, Exception terminationException, IDictionary<string, object> outputs)
            : base(instanceId, extensions)
        {
            CompletionState = state;
            TerminationException = terminationException;
            Outputs = outputs;
        }

        public ActivityInstanceState CompletionState { get; private set; }
        public IDictionary<string, object> Outputs { get; private set; }
        public Exception TerminationException { get; private set; }
    }

    public class WorkflowApplicationAbortedEventArgs : WorkflowApplicationEventArgs
    {
        internal WorkflowApplicationAbortedEventArgs(Guid instanceId, IEnumerable<object> extensions, Exception reason)
            : base(instanceId, extensions)
        {
            Reason = reason;
        }

        public Exception Reason { get; private set; }
    }

    public class WorkflowApplicationIdleEventArgs : WorkflowApplicationEventArgs
    {
        readonly ReadOnlyCollection<BookmarkInfo> bookmarks;

        internal WorkflowApplicationIdleEventArgs(Guid instanceId, IEnumerable<object> extensions, List<BookmarkInfo> bookmarks)
            : base(instanceId, extensions)
        {
            this.bookmarks = new ReadOnlyCollection<BookmarkInfo>(bookmarks);
        }

        public ReadOnlyCollection<BookmarkInfo> Bookmarks { get { return bookmarks; } }
    }

    [Serializable]
    public class WorkflowApplicationException : Exception
    {
        public WorkflowApplicationException() { }
        public WorkflowApplicationException(string message) : base(message) { }
        public WorkflowApplicationException(string message, Exception innerException) : base(message, innerException) { }
        protected WorkflowApplicationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public sealed class WorkflowApplication : WorkflowInstance
    {
        static readonly XNamespace Properties = XNamespace.Get("urn:schemas-microsoft-com:System.Activities/4.0/properties");
        internal static readonly XName WorkflowStateName = Properties.GetName("Workflow");
        internal static readonly XName TimerDueName = Properties.GetName("TimerExpirationTime");
        internal static readonly XName StatusName = Properties.GetName("Status");
        static readonly TimeSpan StoreTimeout = TimeSpan.FromSeconds(30);

        readonly WorkflowInstanceExtensionManager extensions = new WorkflowInstanceExtensionManager();
        readonly IDictionary<string, object> inputs;
        readonly Dictionary<XName, object> initialValues = new Dictionary<XName, object>();
        readonly object gate = new object();
        ActivityExecutor executor;
        InstanceHandle instanceHandle;
        InstanceOwner temporaryOwner;
        Guid id = Guid.NewGuid();
        bool started, loaded, unloaded, aborted, persistedOnce;

        public WorkflowApplication(Activity workflowDefinition) : this(workflowDefinition, null) { }

        public WorkflowApplication(Activity workflowDefinition, IDictionary<string, object> inputs)
            : base(workflowDefinition)
        {
            // The inputs are read when the instance starts, so values added to the dictionary
            // after this constructor still reach the workflow.
            this.inputs = inputs;
        }

        public override Guid Id { get { return id; } }

        public InstanceStore InstanceStore { get; set; }

        public WorkflowInstanceExtensionManager Extensions { get { return extensions; } }

        public Action<WorkflowApplicationCompletedEventArgs> Completed { get; set; }
        public Action<WorkflowApplicationAbortedEventArgs> Aborted { get; set; }
        public Action<WorkflowApplicationIdleEventArgs> Idle { get; set; }
        public Func<WorkflowApplicationIdleEventArgs, PersistableIdleAction> PersistableIdle { get; set; }
        public Action<WorkflowApplicationEventArgs> Unloaded { get; set; }

        public void AddInitialInstanceValues(IDictionary<XName, object> initialInstanceValues)
        {
            if (initialInstanceValues == null)
                throw new ArgumentNullException("initialInstanceValues");
            foreach (KeyValuePair<XName, object> v in initialInstanceValues)
                initialValues[v.Key] = v.Value;
        }

        ActivityExecutor NewExecutor()
        {
            var e = new ActivityExecutor(this, WorkflowDefinition);
            e.InstanceId = id;
            e.InitializeExtensions(extensions.Create());
            return e;
        }

        void ThrowIfDone()
        {
            if (aborted)
                throw new WorkflowApplicationException("Die Workflow-Instanz wurde abgebrochen.");
            if (unloaded)
                throw new WorkflowApplicationException("Die Workflow-Instanz wurde entladen.");
        }

        public void Run()
        {
            lock (gate)
            {
                ThrowIfDone();
                if (executor == null)
                {
                    executor = NewExecutor();
                    started = true;
                    executor.Start(inputs);
                }
                else if (loaded)
                {
                    executor.TrackWorkflow(WorkflowInstanceStates.Resumed);
                    foreach (string key in executor.DueTimers())
                        if (executor.TimerDue(key))
                            executor.ResumeBookmark(key, null, true);
                }
                executor.EnsureRunning();
            }
        }

        public void Run(TimeSpan timeout)
        {
            Run();
        }

        public BookmarkResumptionResult ResumeBookmark(string bookmarkName, object value)
        {
            lock (gate)
            {
                ThrowIfDone();
                if (executor == null)
                    throw new InvalidOperationException("Die Workflow-Instanz ist weder gestartet noch geladen.");
                BookmarkResumptionResult r = executor.ResumeBookmark(bookmarkName, value, true);
                if (r == BookmarkResumptionResult.Success)
                    executor.EnsureRunning();
                return r;
            }
        }

        public BookmarkResumptionResult ResumeBookmark(Bookmark bookmark, object value)
        {
            return ResumeBookmark(bookmark.Key, value);
        }

        public ReadOnlyCollection<BookmarkInfo> GetBookmarks()
        {
            lock (gate)
            {
                ThrowIfDone();
                if (executor == null)
                    return new ReadOnlyCollection<BookmarkInfo>(new List<BookmarkInfo>());
                executor.WaitIdle();
                return new ReadOnlyCollection<BookmarkInfo>(executor.GetBookmarks());
            }
        }

        internal void OnTimerDue(string key)
        {
            lock (gate)
            {
                if (executor == null || aborted || unloaded || !executor.TimerDue(key))
                    return;
                if (executor.ResumeBookmark(key, null, true) == BookmarkResumptionResult.Success)
                    executor.EnsureRunning();
            }
        }

        #region persistence

        // The commands go to the store outside any transaction of the calling thread: Mono's
        // thread-pool threads can carry an ambient transaction left from an earlier store command,
        // and a handle's next command would wait for that one to end (30 s, then TimeoutException).
        InstanceView Execute(InstanceHandle handle, InstancePersistenceCommand command, TimeSpan timeout)
        {
            using (new System.Transactions.TransactionScope(System.Transactions.TransactionScopeOption.Suppress))
                return InstanceStore.Execute(handle, command, timeout);
        }

        InstanceOwner Owner
        {
            get
            {
                if (InstanceStore.DefaultInstanceOwner != null)
                    return InstanceStore.DefaultInstanceOwner;
                if (temporaryOwner == null)
                {
                    InstanceHandle h = InstanceStore.CreateInstanceHandle();
                    temporaryOwner = Execute(h, new CreateWorkflowOwnerCommand(), StoreTimeout).InstanceOwner;
                    h.Free();
                }
                return temporaryOwner;
            }
        }

        public void Load(Guid instanceId)
        {
            Load(instanceId, StoreTimeout);
        }

        public void Load(Guid instanceId, TimeSpan timeout)
        {
            lock (gate)
            {
                ThrowIfDone();
                if (InstanceStore == null)
                    throw new InvalidOperationException("Zum Laden einer Workflow-Instanz muss ein InstanceStore gesetzt sein.");
                if (executor != null)
                    throw new InvalidOperationException("Die Workflow-Instanz ist schon gestartet oder geladen.");
                InstanceHandle handle = InstanceStore.CreateInstanceHandle(Owner, instanceId);
                InstanceView view = Execute(handle, new LoadWorkflowCommand(), timeout);
                LoadFrom(handle, view);
            }
        }

        public void LoadRunnableInstance()
        {
            LoadRunnableInstance(StoreTimeout);
        }

        public void LoadRunnableInstance(TimeSpan timeout)
        {
            lock (gate)
            {
                ThrowIfDone();
                if (InstanceStore == null)
                    throw new InvalidOperationException("Zum Laden einer Workflow-Instanz muss ein InstanceStore gesetzt sein.");
                if (executor != null)
                    throw new InvalidOperationException("Die Workflow-Instanz ist schon gestartet oder geladen.");
                InstanceHandle handle = InstanceStore.CreateInstanceHandle(Owner);
                InstanceView view = Execute(handle, new TryLoadRunnableWorkflowCommand(), timeout);
                if (!view.IsBoundToInstance)
                {
                    handle.Free();
                    throw new InstanceNotReadyException("Der InstanceStore hat keine ausführbare Workflow-Instanz.");
                }
                LoadFrom(handle, view);
            }
        }

        void LoadFrom(InstanceHandle handle, InstanceView view)
        {
            InstanceValue state;
            if (!view.InstanceData.TryGetValue(WorkflowStateName, out state) || !(state.Value is byte[]))
            {
                handle.Free();
                throw new InstanceNotReadyException("Die Workflow-Instanz " + view.InstanceId + " hat keinen gespeicherten Zustand.");
            }
            id = view.InstanceId;
            var e = new ActivityExecutor(this, WorkflowDefinition);
            e.InstanceId = id;
            if (e.ValidationErrors.Count > 0)
            {
                handle.Free();
                throw new InvalidWorkflowException(string.Join(Environment.NewLine, e.ValidationErrors));
            }
            e.InitializeExtensions(extensions.Create());
            e.Restore((byte[])state.Value);
            executor = e;
            instanceHandle = handle;
            loaded = true;
            started = true;
            persistedOnce = true;
            executor.ArmTimers();
        }

        /// <summary>Writes the instance to the store (and releases it, or marks it done).</summary>
        void Save(bool unlock, bool complete)
        {
            if (InstanceStore == null)
                return;
            if (instanceHandle == null)
                instanceHandle = InstanceStore.CreateInstanceHandle(Owner, id);
            var command = new SaveWorkflowCommand { UnlockInstance = unlock, CompleteInstance = complete };
            if (!complete)
            {
                command.InstanceData[WorkflowStateName] = new InstanceValue(executor.Save());
                DateTime? due = executor.NextTimer;
                if (due != null)
                    command.InstanceData[TimerDueName] = new InstanceValue(due.Value, InstanceValueOptions.WriteOnly);
                command.InstanceData[StatusName] = new InstanceValue("Idle", InstanceValueOptions.WriteOnly);
            }
            if (!persistedOnce)
                foreach (KeyValuePair<XName, object> v in initialValues)
                    command.InstanceMetadataChanges[v.Key] = new InstanceValue(v.Value);
            Execute(instanceHandle, command, StoreTimeout);
            persistedOnce = true;
            executor.TrackWorkflow(complete ? WorkflowInstanceStates.Deleted : WorkflowInstanceStates.Persisted);
        }

        void ReleaseHandle()
        {
            if (instanceHandle != null)
            {
                instanceHandle.Free();
                instanceHandle = null;
            }
            if (temporaryOwner != null)
            {
                try
                {
                    InstanceHandle h = InstanceStore.CreateInstanceHandle(temporaryOwner);
                    Execute(h, new DeleteWorkflowOwnerCommand(), StoreTimeout);
                    h.Free();
                }
                catch (Exception) { }
                temporaryOwner = null;
            }
        }

        public void Persist()
        {
            lock (gate)
            {
                ThrowIfDone();
                if (executor == null)
                    throw new InvalidOperationException("Die Workflow-Instanz ist weder gestartet noch geladen.");
                if (InstanceStore == null)
                    throw new InvalidOperationException("Zum Speichern muss ein InstanceStore gesetzt sein.");
                executor.WaitIdle();
                Save(false, false);
            }
        }

        public void Unload()
        {
            Unload(StoreTimeout);
        }

        public void Unload(TimeSpan timeout)
        {
            lock (gate)
            {
                if (unloaded || aborted)
                    return;
                if (executor != null)
                {
                    executor.WaitIdle();
                    if (executor.Completed)
                        return;
                    if (InstanceStore != null)
                        Save(true, false);
                }
                FinishUnload();
            }
        }

        void FinishUnload()
        {
            unloaded = true;
            if (executor != null)
            {
                executor.StopTimers();
                executor.TrackWorkflow(WorkflowInstanceStates.Unloaded);
            }
            ReleaseHandle();
            Action<WorkflowApplicationEventArgs> handler = Unloaded;
            if (handler != null)
                handler(new WorkflowApplicationEventArgs(id, executor == null ? null : executor.Extensions));
        }

        #endregion

        #region events from the engine

        internal void OnExecutorIdle()
        {
            lock (gate)
            {
                if (aborted || unloaded || executor.Completed || executor.IsRunning)
                    return;
                executor.TrackWorkflow(WorkflowInstanceStates.Idle);
                var args = new WorkflowApplicationIdleEventArgs(id, executor.Extensions, executor.GetBookmarks());
                Action<WorkflowApplicationIdleEventArgs> idle = Idle;
                if (idle != null)
                    idle(args);
                Func<WorkflowApplicationIdleEventArgs, PersistableIdleAction> persistable = PersistableIdle;
                if (InstanceStore == null || persistable == null || executor.IsRunning)
                    return;
                PersistableIdleAction action = persistable(args);
                try
                {
                    if (action == PersistableIdleAction.Persist)
                        Save(false, false);
                    else if (action == PersistableIdleAction.Unload)
                    {
                        Save(true, false);
                        FinishUnload();
                    }
                }
                catch (Exception e)
                {
                    AbortCore(e);
                }
            }
        }

        internal void OnExecutorCompleted()
        {
            lock (gate)
            {
                if (aborted || unloaded)
                    return;
                Action<WorkflowApplicationCompletedEventArgs> completed = Completed;
                if (completed != null)
                    completed(new WorkflowApplicationCompletedEventArgs(id, executor.Extensions, executor.CompletionState, executor.TerminationException, executor.Outputs));
                if (InstanceStore != null)
                {
                    try
                    {
                        if (persistedOnce || instanceHandle != null)
                            Save(true, true);
                    }
                    catch (Exception e)
                    {
                        AbortCore(e);
                        return;
                    }
                    FinishUnload();
                }
                else
                    unloaded = true;
            }
        }

        internal void AbortFromWorkflow(Exception reason)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(_ => { lock (gate) AbortCore(reason); });
        }

        void AbortCore(Exception reason)
        {
            if (aborted || unloaded)
                return;
            aborted = true;
            if (executor != null)
            {
                executor.StopTimers();
                executor.TrackWorkflow(WorkflowInstanceStates.Aborted);
            }
            if (instanceHandle != null)
            {
                instanceHandle.Free();
                instanceHandle = null;
            }
            Action<WorkflowApplicationAbortedEventArgs> handler = Aborted;
            if (handler != null)
                handler(new WorkflowApplicationAbortedEventArgs(id, executor == null ? null : executor.Extensions, reason));
        }

        #endregion

        public void Abort()
        {
            Abort((string)null);
        }

        public void Abort(string reason)
        {
            lock (gate)
                AbortCore(new WorkflowApplicationAbortedException(reason ?? "Die Workflow-Instanz wurde abgebrochen."));
        }

        public void Terminate(string reason)
        {
            Terminate(new WorkflowApplicationTerminatedException(reason));
        }

        public void Terminate(Exception reason)
        {
            lock (gate)
            {
                ThrowIfDone();
                if (executor == null)
                    throw new InvalidOperationException("Die Workflow-Instanz ist weder gestartet noch geladen.");
                executor.WaitIdle();
                executor.Enqueue(() => { throw new TerminationRequest(reason); });
                executor.EnsureRunning();
            }
        }
    }

    [Serializable]
    public class WorkflowApplicationAbortedException : WorkflowApplicationException
    {
        public WorkflowApplicationAbortedException() { }
        public WorkflowApplicationAbortedException(string message) : base(message) { }
    }

    [Serializable]
    public class WorkflowApplicationTerminatedException : WorkflowApplicationException
    {
        public WorkflowApplicationTerminatedException() { }
        public WorkflowApplicationTerminatedException(string message) : base(message) { }
    }

    /// <summary>Ends the run with the reason given to Terminate.</summary>
    sealed class TerminationRequest : Exception
    {
        internal readonly Exception Reason;
        internal TerminationRequest(Exception reason) : base(reason == null ? null : reason.Message) { Reason = reason; }
    }
}
