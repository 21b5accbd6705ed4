// Stand-in for System.Activities: the plain engine behind WorkflowApplication. It prepares the
// activity tree (ids, metadata, validation), runs activity instances from one work queue on one
// thread at a time, binds arguments and variables, keeps bookmarks and timers, reports tracking
// records, and writes the running state of an idle instance to a byte array (and reads it back),
// which WorkflowApplication hands to the instance store. It is not the framework's scheduler;
// it runs what the suite's workflows need.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Activities.Hosting;
using System.Activities.Tracking;

namespace System.Activities.Runtime
{
    interface IInlineExpression
    {
        object Evaluate(Scope scope);
    }

    interface IInlineReference
    {
        Location GetLocation(Scope scope);
    }

    /// <summary>The names an activity instance can see: variables of its own and of the
    /// activities around it, and the arguments of the workflow (and of any activity whose body
    /// it belongs to). Visual Basic names are found without regard to case.</summary>
    sealed class Scope
    {
        internal readonly ActivityExecutor Executor;
        internal readonly ActivityInstance Instance;

        internal Scope(ActivityExecutor executor, ActivityInstance instance)
        {
            Executor = executor;
            Instance = instance;
        }

        internal Location Lookup(string name)
        {
            for (ActivityInstance i = Instance; i != null; i = i.Parent)
            {
                Location l;
                if (i.Variables.TryGetValue(name, out l))
                    return l;
                if (i.Activity.runtimeImplementation != null && i.Arguments.TryGetValue(name, out l))
                    return l;
            }
            return null;
        }

        internal Location Find(Variable variable)
        {
            for (ActivityInstance i = Instance; i != null; i = i.Parent)
            {
                Location l;
                if (i.Activity == variable.Owner && i.Variables.TryGetValue(variable.Name, out l))
                    return l;
            }
            Location byName = variable.Name == null ? null : Lookup(variable.Name);
            if (byName != null)
                return byName;
            throw new InvalidOperationException(string.Format("Die Variable '{0}' ist hier nicht sichtbar.", variable.Name));
        }

        internal IEnumerable<KeyValuePair<string, Location>> Visible()
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (ActivityInstance i = Instance; i != null; i = i.Parent)
            {
                foreach (KeyValuePair<string, Location> p in i.Variables)
                    if (seen.Add(p.Key))
                        yield return p;
                if (i.Activity.runtimeImplementation != null)
                    foreach (KeyValuePair<string, Location> p in i.Arguments)
                        if (seen.Add(p.Key))
                            yield return p;
            }
        }
    }

    /// <summary>Value conversions between the types workflows mix (Visual Basic style).</summary>
    static class Conversion
    {
        internal static object To(object value, Type type)
        {
            if (type == typeof(object) || type == null)
                return value;
            if (value == null)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value))
                return value;
            Type u = Nullable.GetUnderlyingType(type);
            if (u != null)
                return To(value, u);
            if (type.IsEnum)
            {
                var s = value as string;
                return s != null ? Enum.Parse(type, s, true) : Enum.ToObject(type, value);
            }
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            if (type == typeof(bool) && value is string)
                return bool.Parse((string)value);
            if (type == typeof(TimeSpan) && value is string)
                return TimeSpan.Parse((string)value, CultureInfo.InvariantCulture);
            if (type == typeof(Guid) && value is string)
                return new Guid((string)value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
                return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            throw new InvalidCastException(string.Format("Der Wert '{0}' ({1}) ist nicht in {2} umzuwandeln.", value, value.GetType().Name, type.Name));
        }
    }

    /// <summary>A place of type T that reads and writes another place of another type.</summary>
    sealed class ConvertingLocation<T> : Location<T>
    {
        readonly Location inner;

        public ConvertingLocation(Location inner) { this.inner = inner; }

        public override T Value
        {
            get { return (T)Conversion.To(inner.Value, typeof(T)); }
            set { inner.Value = Conversion.To(value, inner.LocationType); }
        }
    }

    sealed class BookmarkEntry
    {
        internal Bookmark Bookmark;
        internal ActivityInstance Owner;
        internal BookmarkCallback Callback;
        internal BookmarkOptions Options;
    }

    /// <summary>One workflow instance in memory.</summary>
    sealed class ActivityExecutor
    {
        internal Guid InstanceId;
        internal readonly Activity Root;
        readonly WorkflowApplication host;
        readonly Dictionary<string, Activity> byId = new Dictionary<string, Activity>();
        readonly List<string> errors = new List<string>();
        readonly List<KeyValuePair<Type, Func<object>>> providers = new List<KeyValuePair<Type, Func<object>>>();
        readonly LinkedList<Action> queue = new LinkedList<Action>();
        readonly Dictionary<string, BookmarkEntry> bookmarks = new Dictionary<string, BookmarkEntry>();
        readonly Dictionary<string, DateTime> timers = new Dictionary<string, DateTime>();
        readonly Dictionary<string, Timer> liveTimers = new Dictionary<string, Timer>();
        readonly object sync = new object();
        List<object> extensions;
        List<TrackingParticipant> participants;
        ActivityInstance root;
        int nextInstance = 1;
        long nextBookmark = 1;
        long recordNumber;
        bool running;
        internal bool Completed;
        internal ActivityInstanceState CompletionState;
        internal Exception TerminationException;

        internal ActivityExecutor(WorkflowApplication host, Activity definition)
        {
            this.host = host;
            Root = definition;
            int counter = 0;
            Prepare(definition, null, "1", ref counter);
        }

        internal object Sync { get { return sync; } }

        internal IList<string> ValidationErrors { get { return errors; } }

        internal bool IsRunning { get { lock (sync) return running; } }

        internal bool HasTimers { get { lock (sync) return timers.Count > 0; } }

        /// <summary>Earliest time a timer of the instance is due (UTC), or null.</summary>
        internal DateTime? NextTimer
        {
            get
            {
                lock (sync)
                {
                    DateTime? first = null;
                    foreach (DateTime d in timers.Values)
                        if (first == null || d < first.Value) first = d;
                    return first;
                }
            }
        }

        void Prepare(Activity activity, Activity parent, string id, ref int counter)
        {
            activity.Id = id;
            activity.parentActivity = parent;
            byId[id] = activity;
            var bag = new MetadataBag(activity);
            activity.InternalCacheMetadata(bag);
            activity.metadata = bag;
            foreach (string e in bag.Errors)
                errors.Add(activity.DisplayName + ": " + e);
            providers.AddRange(bag.ExtensionProviders);
            foreach (Variable v in bag.Variables) v.Owner = activity;
            foreach (Variable v in bag.ImplementationVariables) v.Owner = activity;
            foreach (RuntimeArgument ra in bag.Arguments)
            {
                if (ra.BoundArgument == null)
                    continue;
                ra.BoundArgument.BoundName = ra.Name;
                Activity e = ra.BoundArgument.expression;
                if (e != null && !(e is IInlineExpression) && !(e is IInlineReference))
                    errors.Add(activity.DisplayName + ": Ausdrücke der Art " + e.GetType().Name + " werden nicht unterstützt.");
            }
            foreach (Activity child in bag.AllChildren)
            {
                if (child.Id != null && byId.ContainsKey(child.Id) && byId[child.Id] == child)
                    continue;
                counter++;
                Prepare(child, activity, "1." + counter, ref counter);
            }
        }

        #region extensions and tracking

        internal void InitializeExtensions(IEnumerable<object> hostExtensions)
        {
            extensions = new List<object>(hostExtensions);
            foreach (KeyValuePair<Type, Func<object>> p in providers)
                if (!extensions.Exists(x => p.Key.IsInstanceOfType(x)))
                    extensions.Add(p.Value());
            var proxy = new WorkflowInstanceProxy(this, host);
            for (int i = 0; i < extensions.Count; i++)
            {
                var e = extensions[i] as IWorkflowInstanceExtension;
                if (e == null)
                    continue;
                IEnumerable<object> more = e.GetAdditionalExtensions();
                if (more != null)
                    extensions.AddRange(more);
                e.SetInstance(proxy);
            }
            participants = new List<TrackingParticipant>();
            foreach (object e in extensions)
                if (e is TrackingParticipant)
                    participants.Add((TrackingParticipant)e);
        }

        internal IEnumerable<object> Extensions { get { return extensions; } }

        internal T GetExtension<T>() where T : class
        {
            foreach (object e in extensions)
                if (e is T)
                    return (T)e;
            return null;
        }

        void Emit(TrackingRecord record)
        {
            foreach (TrackingParticipant p in participants)
            {
                TrackingRecord r = TrackingFilter.Select(p.TrackingProfile, record);
                if (r != null)
                    p.Track(r, TimeSpan.FromSeconds(30));
            }
        }

        internal void TrackWorkflow(string state)
        {
            if (participants == null || participants.Count == 0)
                return;
            Emit(new WorkflowInstanceRecord(InstanceId, ++recordNumber, Root.DisplayName, state));
        }

        void TrackActivity(ActivityInstance instance, string state)
        {
            if (participants == null || participants.Count == 0)
                return;
            var arguments = new Dictionary<string, object>();
            foreach (KeyValuePair<string, Location> a in instance.Arguments)
                arguments[a.Key] = a.Value.Value;
            var variables = new Dictionary<string, object>();
            foreach (KeyValuePair<string, Location> v in instance.Variables)
                variables[v.Key] = v.Value.Value;
            Emit(new ActivityStateRecord(InstanceId, ++recordNumber, Info(instance), state, arguments, variables));
        }

        internal void TrackCustom(ActivityInstance instance, CustomTrackingRecord record)
        {
            if (participants == null || participants.Count == 0)
                return;
            record.Stamp(InstanceId, ++recordNumber, Info(instance));
            Emit(record);
        }

        static ActivityInfo Info(ActivityInstance instance)
        {
            return new ActivityInfo(instance.Activity.DisplayName, instance.Activity.Id, instance.Id, instance.Activity.GetType().FullName);
        }

        #endregion

        #region running

        /// <summary>Starts the workflow: the root instance gets the inputs as its arguments.</summary>
        internal void Start(IDictionary<string, object> inputs)
        {
            if (errors.Count > 0)
                throw new InvalidWorkflowException(string.Join(Environment.NewLine, errors.ToArray()));
            var known = new HashSet<string>(StringComparer.Ordinal);
            foreach (RuntimeArgument ra in Root.metadata.Arguments)
                known.Add(ra.Name);
            if (inputs != null)
                foreach (string key in inputs.Keys)
                    if (!known.Contains(key))
                        throw new ArgumentException(string.Format("Die Werte für die Argumente der Stammaktivität passen nicht zu ihrer Definition: '{0}' ist kein Argument des Workflows.", key), "inputs");
            root = NewInstance(Root, null);
            foreach (RuntimeArgument ra in Root.metadata.Arguments)
            {
                object value;
                if (inputs != null && inputs.TryGetValue(ra.Name, out value))
                    root.Arguments[ra.Name] = Location.Create(ra.Type, Conversion.To(value, ra.Type));
                else if (ra.BoundArgument != null && ra.BoundArgument.expression != null)
                    root.Arguments[ra.Name] = Location.Create(ra.Type, Evaluate(ra.BoundArgument.expression, new Scope(this, root)));
                else
                    root.Arguments[ra.Name] = Location.Create(ra.Type, null);
            }
            TrackWorkflow(WorkflowInstanceStates.Started);
            Enqueue(() => ExecuteInstance(root));
        }

        ActivityInstance NewInstance(Activity activity, ActivityInstance parent)
        {
            var i = new ActivityInstance();
            i.Number = nextInstance++;
            i.activity = activity;
            i.Parent = parent;
            if (parent != null)
                parent.Children.Add(i);
            return i;
        }

        internal void Enqueue(Action work)
        {
            lock (sync)
                queue.AddLast(work);
        }

        /// <summary>Runs the queued work on a pool thread; the host learns of idleness or
        /// completion when the queue is empty.</summary>
        internal void EnsureRunning()
        {
            lock (sync)
            {
                if (running || Completed)
                    return;
                running = true;
            }
            ThreadPool.QueueUserWorkItem(_ => RunLoop());
        }

        void RunLoop()
        {
            while (true)
            {
                Action work;
                lock (sync)
                {
                    if (queue.Count == 0 || Completed)
                        break;
                    work = queue.First.Value;
                    queue.RemoveFirst();
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    var t = e as TerminationRequest;
                    WorkflowFaulted(t != null ? t.Reason ?? t : e);
                }
            }
            bool completed;
            lock (sync)
            {
                running = false;
                completed = Completed;
                Monitor.PulseAll(sync);
            }
            if (completed)
                host.OnExecutorCompleted();
            else
                host.OnExecutorIdle();
        }

        /// <summary>Waits until the queue has run empty.</summary>
        internal void WaitIdle()
        {
            lock (sync)
                while (running)
                    Monitor.Wait(sync);
        }

        void ExecuteInstance(ActivityInstance instance)
        {
            if (instance.state != ActivityInstanceState.Executing)
                return;
            try
            {
                if (instance.Parent != null)
                    BindArguments(instance);
                CreateVariables(instance);
                instance.Started = true;
                TrackActivity(instance, ActivityStates.Executing);
                if (instance.CancelRequested)
                    instance.Activity.InternalCancel(instance, this);
                else
                    instance.Activity.InternalExecute(instance, this);
            }
            catch (Exception e)
            {
                Fault(instance, e);
                return;
            }
            CheckComplete(instance);
        }

        void BindArguments(ActivityInstance instance)
        {
            var parentScope = new Scope(this, instance.Parent);
            foreach (RuntimeArgument ra in instance.Activity.metadata.Arguments)
                instance.Arguments[ra.Name] = Bind(ra, parentScope, null, false);
        }

        Location Bind(RuntimeArgument ra, Scope parentScope, object saved, bool restoring)
        {
            ActivityWithResult e = ra.BoundArgument == null ? null : ra.BoundArgument.expression;
            if (ra.Direction != ArgumentDirection.In && e is IInlineReference)
            {
                Location target = ((IInlineReference)e).GetLocation(parentScope);
                if (target.LocationType == ra.Type)
                    return target;
                return (Location)Activator.CreateInstance(typeof(ConvertingLocation<>).MakeGenericType(ra.Type), target);
            }
            if (restoring || e == null)
                return Location.Create(ra.Type, Conversion.To(saved, ra.Type));
            return Location.Create(ra.Type, Conversion.To(Evaluate(e, parentScope), ra.Type));
        }

        void CreateVariables(ActivityInstance instance)
        {
            var scope = new Scope(this, instance);
            foreach (Variable v in Declared(instance.Activity))
            {
                object value = v.defaultExpression == null ? null : Evaluate(v.defaultExpression, scope);
                instance.Variables[v.Name] = Location.Create(v.Type, Conversion.To(value, v.Type));
            }
        }

        static IEnumerable<Variable> Declared(Activity activity)
        {
            foreach (Variable v in activity.metadata.Variables) yield return v;
            foreach (Variable v in activity.metadata.ImplementationVariables) yield return v;
        }

        /// <summary>Works out an expression (literal, Visual Basic, variable) in a scope.</summary>
        internal object Evaluate(ActivityWithResult expression, Scope scope)
        {
            if (expression == null)
                return null;
            var inline = expression as IInlineExpression;
            if (inline == null)
                throw new NotSupportedException("Ausdrücke der Art " + expression.GetType().Name + " werden nicht unterstützt.");
            return inline.Evaluate(scope);
        }

        internal ActivityInstance ScheduleChild(ActivityInstance parent, Activity activity, Delegate onCompleted, FaultCallback onFaulted)
        {
            if (activity == null)
                throw new ArgumentNullException("activity");
            if (activity.metadata == null)
                throw new InvalidOperationException("Die Aktivität '" + activity.DisplayName + "' gehört nicht zu diesem Workflow.");
            ActivityInstance child = NewInstance(activity, parent);
            child.OnCompleted = onCompleted;
            child.OnFaulted = onFaulted;
            Enqueue(() => ExecuteInstance(child));
            return child;
        }

        bool HasBlockingBookmarks(ActivityInstance instance)
        {
            foreach (BookmarkEntry b in bookmarks.Values)
                if (b.Owner == instance && (b.Options & BookmarkOptions.NonBlocking) == 0)
                    return true;
            return false;
        }

        void CheckComplete(ActivityInstance instance)
        {
            if (instance.state == ActivityInstanceState.Executing && instance.Started && instance.Children.Count == 0 && !HasBlockingBookmarks(instance))
                Complete(instance, instance.MarkedCanceled ? ActivityInstanceState.Canceled : ActivityInstanceState.Closed);
        }

        void Complete(ActivityInstance instance, ActivityInstanceState state)
        {
            instance.state = state;
            RemoveAllBookmarks(instance);
            TrackActivity(instance, state == ActivityInstanceState.Closed ? ActivityStates.Closed : ActivityStates.Canceled);
            ActivityInstance parent = instance.Parent;
            if (parent == null)
            {
                WorkflowCompleted(state, null);
                return;
            }
            parent.Children.Remove(instance);
            Enqueue(() =>
            {
                if (parent.state != ActivityInstanceState.Executing)
                    return;
                if (instance.OnCompleted != null)
                {
                    try
                    {
                        var context = new NativeActivityContext(parent, this);
                        if (instance.OnCompleted is CompletionCallback)
                            ((CompletionCallback)instance.OnCompleted)(context, instance);
                        else
                        {
                            Location result;
                            instance.Arguments.TryGetValue(Argument.ResultValue, out result);
                            instance.OnCompleted.DynamicInvoke(context, instance, result == null ? null : result.Value);
                        }
                    }
                    catch (Exception e)
                    {
                        Fault(parent, e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                        return;
                    }
                }
                CheckComplete(parent);
            });
        }

        void Fault(ActivityInstance instance, Exception exception)
        {
            if (instance.state != ActivityInstanceState.Executing)
                return;
            AbortTree(instance);
            TrackActivity(instance, ActivityStates.Faulted);
            ActivityInstance parent = instance.Parent;
            if (parent == null)
            {
                WorkflowFaulted(exception);
                return;
            }
            parent.Children.Remove(instance);
            if (instance.OnFaulted != null && parent.state == ActivityInstanceState.Executing)
            {
                var context = new NativeActivityFaultContext(parent, this);
                try
                {
                    instance.OnFaulted(context, exception, instance);
                }
                catch (Exception e)
                {
                    Fault(parent, e);
                    return;
                }
                if (context.Handled)
                {
                    CheckComplete(parent);
                    return;
                }
            }
            Fault(parent, exception);
        }

        void AbortTree(ActivityInstance instance)
        {
            instance.state = ActivityInstanceState.Faulted;
            RemoveAllBookmarks(instance);
            foreach (ActivityInstance child in instance.Children.ToArray())
                AbortTree(child);
            instance.Children.Clear();
        }

        internal void Cancel(ActivityInstance instance)
        {
            if (instance.state != ActivityInstanceState.Executing || instance.CancelRequested)
                return;
            instance.CancelRequested = true;
            if (!instance.Started)
                return;
            Enqueue(() =>
            {
                if (instance.state != ActivityInstanceState.Executing)
                    return;
                try
                {
                    instance.Activity.InternalCancel(instance, this);
                }
                catch (Exception e)
                {
                    Fault(instance, e);
                    return;
                }
                CheckComplete(instance);
            });
        }

        internal void CancelChildren(ActivityInstance instance)
        {
            foreach (ActivityInstance child in instance.Children.ToArray())
                Cancel(child);
            if (instance.Children.Count == 0)
                RemoveAllBookmarks(instance);
        }

        internal void AbortInstance(Exception reason)
        {
            host.AbortFromWorkflow(reason);
        }

        void WorkflowCompleted(ActivityInstanceState state, Exception exception)
        {
            lock (sync)
            {
                if (Completed)
                    return;
                Completed = true;
                CompletionState = state;
                TerminationException = exception;
                queue.Clear();
            }
            StopTimers();
            TrackWorkflow(exception != null ? WorkflowInstanceStates.UnhandledException : state == ActivityInstanceState.Canceled ? WorkflowInstanceStates.Canceled : WorkflowInstanceStates.Completed);
        }

        void WorkflowFaulted(Exception exception)
        {
            if (root != null && root.state == ActivityInstanceState.Executing)
                AbortTree(root);
            WorkflowCompleted(ActivityInstanceState.Faulted, exception);
        }

        internal IDictionary<string, object> Outputs
        {
            get
            {
                var outputs = new Dictionary<string, object>();
                if (root != null)
                    foreach (RuntimeArgument ra in Root.metadata.Arguments)
                        if (ra.Direction != ArgumentDirection.In && root.Arguments.ContainsKey(ra.Name))
                            outputs[ra.Name] = root.Arguments[ra.Name].Value;
                return outputs;
            }
        }

        #endregion

        #region bookmarks and timers

        internal Bookmark CreateBookmark(ActivityInstance owner, string name, BookmarkCallback callback, BookmarkOptions options)
        {
            Bookmark b = name == null ? new Bookmark(nextBookmark++) : new Bookmark(name);
            lock (sync)
            {
                if (bookmarks.ContainsKey(b.Key))
                    throw new InvalidOperationException(string.Format("Ein Lesezeichen mit dem Namen '{0}' ist bereits vorhanden.", name));
                bookmarks[b.Key] = new BookmarkEntry { Bookmark = b, Owner = owner, Callback = callback, Options = options };
            }
            return b;
        }

        internal bool RemoveBookmark(ActivityInstance owner, string key)
        {
            lock (sync)
            {
                BookmarkEntry e;
                if (!bookmarks.TryGetValue(key, out e) || e.Owner != owner)
                    return false;
                bookmarks.Remove(key);
                return true;
            }
        }

        internal void RemoveAllBookmarks(ActivityInstance owner)
        {
            lock (sync)
                foreach (BookmarkEntry e in new List<BookmarkEntry>(bookmarks.Values))
                    if (e.Owner == owner)
                        bookmarks.Remove(e.Bookmark.Key);
        }

        internal IEnumerable<Bookmark> BookmarksOf(ActivityInstance owner)
        {
            lock (sync)
            {
                var list = new List<Bookmark>();
                foreach (BookmarkEntry e in bookmarks.Values)
                    if (e.Owner == owner)
                        list.Add(e.Bookmark);
                return list;
            }
        }

        internal List<BookmarkInfo> GetBookmarks()
        {
            lock (sync)
            {
                var list = new List<BookmarkInfo>();
                foreach (BookmarkEntry e in bookmarks.Values)
                    if (e.Bookmark.IsNamed)
                        list.Add(new BookmarkInfo(e.Bookmark.Name, e.Owner.Activity.DisplayName));
                return list;
            }
        }

        /// <summary>Queues the resumption of a bookmark; the caller runs the queue.</summary>
        internal BookmarkResumptionResult ResumeBookmark(string key, object value, bool fromHost)
        {
            BookmarkEntry e;
            lock (sync)
            {
                if (Completed || !bookmarks.TryGetValue(key, out e) || e.Owner.state != ActivityInstanceState.Executing)
                    return BookmarkResumptionResult.NotFound;
                if ((e.Options & BookmarkOptions.MultipleResume) == 0)
                    bookmarks.Remove(key);
            }
            Enqueue(() =>
            {
                if (e.Owner.state != ActivityInstanceState.Executing)
                    return;
                try
                {
                    if (e.Callback != null)
                        e.Callback(new NativeActivityContext(e.Owner, this), e.Bookmark, value);
                }
                catch (Exception ex)
                {
                    Fault(e.Owner, ex);
                    return;
                }
                CheckComplete(e.Owner);
            });
            return BookmarkResumptionResult.Success;
        }

        internal void RegisterTimer(Bookmark bookmark, TimeSpan timeout)
        {
            DateTime due = timeout >= DateTime.MaxValue - DateTime.UtcNow ? DateTime.MaxValue : DateTime.UtcNow + timeout;
            lock (sync)
                timers[bookmark.Key] = due;
            StartTimer(bookmark.Key, due);
        }

        internal void CancelTimer(string key)
        {
            lock (sync)
            {
                timers.Remove(key);
                Timer t;
                if (liveTimers.TryGetValue(key, out t))
                {
                    t.Dispose();
                    liveTimers.Remove(key);
                }
            }
        }

        void StartTimer(string key, DateTime due)
        {
            double ms = (due - DateTime.UtcNow).TotalMilliseconds;
            ms = Math.Max(0, Math.Min(ms, int.MaxValue - 1));
            lock (sync)
            {
                Timer old;
                if (liveTimers.TryGetValue(key, out old))
                    old.Dispose();
                liveTimers[key] = new Timer(_ => host.OnTimerDue(key), null, (long)ms, Timeout.Infinite);
            }
        }

        /// <summary>Timers whose time has come (after a load): their bookmarks are resumed with
        /// no value.</summary>
        internal List<string> DueTimers()
        {
            var due = new List<string>();
            lock (sync)
                foreach (KeyValuePair<string, DateTime> t in timers)
                    if (t.Value <= DateTime.UtcNow)
                        due.Add(t.Key);
            return due;
        }

        internal bool TimerDue(string key)
        {
            lock (sync)
            {
                DateTime d;
                if (!timers.TryGetValue(key, out d) || d > DateTime.UtcNow)
                    return false;
                timers.Remove(key);
                liveTimers.Remove(key);
                return true;
            }
        }

        internal void StopTimers()
        {
            lock (sync)
            {
                foreach (Timer t in liveTimers.Values)
                    t.Dispose();
                liveTimers.Clear();
            }
        }

        #endregion

        #region persistence

        /// <summary>The running state of the idle instance as bytes.</summary>
        internal byte[] Save()
        {
            lock (sync)
            {
                var s = new InstanceSnapshot();
                s.NextInstance = nextInstance;
                s.NextBookmark = nextBookmark;
                // Room for the records of the save itself (persisted, unloaded), which follow it.
                s.RecordNumber = recordNumber + 2;
                if (root != null)
                    SaveTree(root, s);
                foreach (BookmarkEntry e in bookmarks.Values)
                    s.Bookmarks.Add(new BookmarkRecord
                    {
                        Name = e.Bookmark.IsNamed ? e.Bookmark.Name : null,
                        Number = e.Bookmark.Number,
                        Owner = e.Owner.Number,
                        Callback = CallbackRecord.Of(e.Callback, e.Owner.Activity),
                        Options = (int)e.Options
                    });
                foreach (KeyValuePair<string, DateTime> t in timers)
                    s.Timers.Add(new TimerRecord { Key = t.Key, DueUtc = t.Value });
                using (var ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, s);
                    return ms.ToArray();
                }
            }
        }

        void SaveTree(ActivityInstance i, InstanceSnapshot s)
        {
            var r = new InstanceRecord
            {
                Number = i.Number,
                ActivityId = i.Activity.Id,
                Parent = i.Parent == null ? 0 : i.Parent.Number,
                Started = i.Started,
                CancelRequested = i.CancelRequested,
                MarkedCanceled = i.MarkedCanceled,
                OnCompleted = CallbackRecord.Of(i.OnCompleted, i.Parent == null ? null : i.Parent.Activity),
                OnFaulted = CallbackRecord.Of(i.OnFaulted, i.Parent == null ? null : i.Parent.Activity)
            };
            foreach (KeyValuePair<string, Location> v in i.Variables)
                r.Variables[v.Key] = SavedValue.Of(v.Value.Value);
            foreach (KeyValuePair<string, Location> a in i.Arguments)
                r.Arguments[a.Key] = SavedValue.Of(a.Value.Value);
            foreach (KeyValuePair<string, object> p in i.Properties)
                r.Properties[p.Key] = SavedValue.Of(p.Value);
            s.Instances.Add(r);
            foreach (ActivityInstance c in i.Children)
                SaveTree(c, s);
        }

        /// <summary>Rebuilds the running state from bytes written by Save.</summary>
        internal void Restore(byte[] data)
        {
            InstanceSnapshot s;
            using (var ms = new MemoryStream(data))
                s = (InstanceSnapshot)new BinaryFormatter().Deserialize(ms);
            nextInstance = s.NextInstance;
            nextBookmark = s.NextBookmark;
            recordNumber = s.RecordNumber;
            var byNumber = new Dictionary<int, ActivityInstance>();
            var pendingArguments = new List<KeyValuePair<ActivityInstance, InstanceRecord>>();
            foreach (InstanceRecord r in s.Instances)
            {
                Activity a;
                if (!byId.TryGetValue(r.ActivityId, out a))
                    throw new InvalidOperationException("Die gespeicherte Instanz passt nicht zur Workflow-Definition (Aktivität " + r.ActivityId + ").");
                var i = new ActivityInstance { Number = r.Number, activity = a, Started = r.Started, CancelRequested = r.CancelRequested, MarkedCanceled = r.MarkedCanceled };
                if (r.Parent != 0)
                {
                    i.Parent = byNumber[r.Parent];
                    i.Parent.Children.Add(i);
                    i.OnCompleted = r.OnCompleted == null ? null : r.OnCompleted.Bind(i.Parent.Activity);
                    i.OnFaulted = r.OnFaulted == null ? null : (FaultCallback)r.OnFaulted.Bind(i.Parent.Activity);
                }
                else
                    root = i;
                byNumber[r.Number] = i;
                foreach (Variable v in Declared(a))
                {
                    SavedValue sv;
                    r.Variables.TryGetValue(v.Name, out sv);
                    i.Variables[v.Name] = Location.Create(v.Type, Conversion.To(sv == null ? null : sv.Get(), v.Type));
                }
                foreach (KeyValuePair<string, SavedValue> p in r.Properties)
                    i.Properties[p.Key] = p.Value.Get();
                pendingArguments.Add(new KeyValuePair<ActivityInstance, InstanceRecord>(i, r));
            }
            // Arguments last: an argument that writes to a variable finds the variable's place.
            foreach (KeyValuePair<ActivityInstance, InstanceRecord> p in pendingArguments)
            {
                ActivityInstance i = p.Key;
                if (!i.Started && i.Parent != null)
                    continue;
                foreach (RuntimeArgument ra in i.Activity.metadata.Arguments)
                {
                    SavedValue sv;
                    p.Value.Arguments.TryGetValue(ra.Name, out sv);
                    object saved = sv == null ? null : sv.Get();
                    i.Arguments[ra.Name] = i.Parent == null ? Location.Create(ra.Type, Conversion.To(saved, ra.Type)) : Bind(ra, new Scope(this, i.Parent), saved, true);
                }
            }
            foreach (KeyValuePair<ActivityInstance, InstanceRecord> p in pendingArguments)
                if (!p.Key.Started && p.Key.Parent != null)
                {
                    ActivityInstance i = p.Key;
                    Enqueue(() => ExecuteInstance(i));
                }
            foreach (BookmarkRecord b in s.Bookmarks)
            {
                ActivityInstance owner = byNumber[b.Owner];
                Bookmark bm = b.Name != null ? new Bookmark(b.Name) : new Bookmark(b.Number);
                bookmarks[bm.Key] = new BookmarkEntry { Bookmark = bm, Owner = owner, Callback = b.Callback == null ? null : (BookmarkCallback)b.Callback.Bind(owner.Activity), Options = (BookmarkOptions)b.Options };
            }
            foreach (TimerRecord t in s.Timers)
                timers[t.Key] = t.DueUtc;
        }

        /// <summary>Starts the in-memory timers of a loaded instance.</summary>
        internal void ArmTimers()
        {
            List<KeyValuePair<string, DateTime>> list;
            lock (sync)
                list = new List<KeyValuePair<string, DateTime>>(timers);
            foreach (KeyValuePair<string, DateTime> t in list)
                StartTimer(t.Key, t.Value);
        }

        #endregion
    }

    [Serializable]
    sealed class InstanceSnapshot
    {
        public int NextInstance;
        public long NextBookmark;
        public long RecordNumber;
        public List<InstanceRecord> Instances = new List<InstanceRecord>();
        public List<BookmarkRecord> Bookmarks = new List<BookmarkRecord>();
        public List<TimerRecord> Timers = new List<TimerRecord>();
    }

    [Serializable]
    sealed class InstanceRecord
    {
        public int Number;
        public string ActivityId;
        public int Parent;
        public bool Started;
        public bool CancelRequested;
        public bool MarkedCanceled;
        public CallbackRecord OnCompleted;
        public CallbackRecord OnFaulted;
        public Dictionary<string, SavedValue> Variables = new Dictionary<string, SavedValue>();
        public Dictionary<string, SavedValue> Arguments = new Dictionary<string, SavedValue>();
        public Dictionary<string, SavedValue> Properties = new Dictionary<string, SavedValue>();
    }

    [Serializable]
    sealed class BookmarkRecord
    {
        public string Name;
        public long Number;
        public int Owner;
        public CallbackRecord Callback;
        public int Options;
    }

    [Serializable]
    sealed class TimerRecord
    {
        public string Key;
        public DateTime DueUtc;
    }

    /// <summary>A callback kept by name: a method of the activity that set it, as the framework
    /// requires of callbacks that survive persistence.</summary>
    [Serializable]
    sealed class CallbackRecord
    {
        public string DelegateType;
        public string Method;
        public string DeclaringType;

        internal static CallbackRecord Of(Delegate d, Activity owner)
        {
            if (d == null)
                return null;
            if (owner == null || d.Target != owner)
                throw new InvalidOperationException(string.Format("Der Rückruf {0} ist keine Methode der Aktivität '{1}' und kann nicht gespeichert werden.", d.Method.Name, owner == null ? "" : owner.DisplayName));
            return new CallbackRecord { DelegateType = d.GetType().AssemblyQualifiedName, Method = d.Method.Name, DeclaringType = d.Method.DeclaringType.AssemblyQualifiedName };
        }

        internal Delegate Bind(Activity owner)
        {
            Type delegateType = Type.GetType(DelegateType, true);
            Type declaring = Type.GetType(DeclaringType, true);
            ParameterInfo[] ps = delegateType.GetMethod("Invoke").GetParameters();
            var types = new Type[ps.Length];
            for (int i = 0; i < ps.Length; i++) types[i] = ps[i].ParameterType;
            MethodInfo m = declaring.GetMethod(Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
            if (m == null)
                throw new InvalidOperationException("Der Rückruf " + Method + " ist nicht mehr vorhanden.");
            return Delegate.CreateDelegate(delegateType, owner, m);
        }
    }

    /// <summary>A value of a variable or argument: serialized on its own, binary when its type
    /// allows it, else as a data contract.</summary>
    [Serializable]
    sealed class SavedValue
    {
        public object Plain;
        public byte[] Contract;
        public string ContractType;

        internal static SavedValue Of(object value)
        {
            var v = new SavedValue();
            if (value == null || value.GetType().IsSerializable)
                v.Plain = value;
            else
            {
                var s = new DataContractSerializer(value.GetType());
                using (var ms = new MemoryStream())
                {
                    s.WriteObject(ms, value);
                    v.Contract = ms.ToArray();
                }
                v.ContractType = value.GetType().AssemblyQualifiedName;
            }
            return v;
        }

        internal object Get()
        {
            if (Contract == null)
                return Plain;
            var s = new DataContractSerializer(Type.GetType(ContractType, true));
            using (var ms = new MemoryStream(Contract))
                return s.ReadObject(ms);
        }
    }
}

namespace System.Activities
{
    [Serializable]
    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException() { }
        public InvalidWorkflowException(string message) : base(message) { }
        public InvalidWorkflowException(string message, Exception innerException) : base(message, innerException) { }
        protected InvalidWorkflowException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
