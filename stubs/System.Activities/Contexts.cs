// Stand-in for System.Activities: what a running activity sees of its workflow: its arguments and
// variables, the workflow's data (WorkflowDataContext, where the suite's activities find the
// "SystemVar" argument), extensions, bookmarks, children and tracking.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Activities.Runtime;
using System.Activities.Tracking;

namespace System.Activities
{
    public enum ActivityInstanceState
    {
        Executing = 0,
        Closed = 1,
        Canceled = 2,
        Faulted = 3
    }

    public enum BookmarkResumptionResult
    {
        Success = 0,
        NotFound = 1,
        NotReady = 2
    }

    [Flags]
    public enum BookmarkOptions
    {
        None = 0,
        MultipleResume = 1,
        NonBlocking = 2
    }

    public delegate void BookmarkCallback(NativeActivityContext context, Bookmark bookmark, object value);
    public delegate void CompletionCallback(NativeActivityContext context, ActivityInstance completedInstance);
    public delegate void CompletionCallback<TResult>(NativeActivityContext context, ActivityInstance completedInstance, TResult result);
    public delegate void FaultCallback(NativeActivityFaultContext faultContext, Exception propagatedException, ActivityInstance propagatedFrom);

    public class Bookmark : IEquatable<Bookmark>
    {
        readonly string name;
        internal readonly long Number;

        public Bookmark(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The bookmark name must not be empty.", "name");
            this.name = name;
        }

        internal Bookmark(long number)
        {
            Number = number;
        }

        public string Name { get { return name ?? string.Empty; } }

        internal bool IsNamed { get { return name != null; } }

        internal string Key { get { return name ?? ("#" + Number); } }

        public virtual bool Equals(Bookmark other)
        {
            return other != null && Key == other.Key;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Bookmark);
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public override string ToString()
        {
            return IsNamed ? name : "Unnamed Bookmark " + Number;
        }
    }

    /// <summary>One run of an activity inside a workflow instance.</summary>
    public sealed class ActivityInstance
    {
        internal int Number;
        internal Activity activity;
        internal ActivityInstance Parent;
        internal readonly List<ActivityInstance> Children = new List<ActivityInstance>();
        /// <summary>Variables declared by the activity, by name.</summary>
        internal readonly Dictionary<string, Location> Variables = new Dictionary<string, Location>(StringComparer.OrdinalIgnoreCase);
        /// <summary>Arguments of the activity, by name.</summary>
        internal readonly Dictionary<string, Location> Arguments = new Dictionary<string, Location>(StringComparer.OrdinalIgnoreCase);
        /// <summary>State the engine's own statements keep between callbacks (persisted).</summary>
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        internal ActivityInstanceState state;
        internal bool Started;
        internal bool CancelRequested;
        internal bool MarkedCanceled;
        internal Delegate OnCompleted;
        internal FaultCallback OnFaulted;

        internal ActivityInstance() { }

        public Activity Activity { get { return activity; } }
        public string Id { get { return Number.ToString(); } }
        public bool IsCompleted { get { return state != ActivityInstanceState.Executing; } }
        public ActivityInstanceState State { get { return state; } }
    }

    public class ActivityContext
    {
        internal readonly ActivityInstance Instance;
        internal readonly ActivityExecutor Executor;

        internal ActivityContext(ActivityInstance instance, ActivityExecutor executor)
        {
            Instance = instance;
            Executor = executor;
        }

        internal Scope Scope { get { return new Scope(Executor, Instance); } }

        public string ActivityInstanceId { get { return Instance.Id; } }

        public Guid WorkflowInstanceId { get { return Executor.InstanceId; } }

        public WorkflowDataContext DataContext { get { return new WorkflowDataContext(Scope); } }

        public T GetExtension<T>() where T : class
        {
            return Executor.GetExtension<T>();
        }

        internal Location GetArgumentLocation(Argument argument)
        {
            if (argument == null)
                throw new ArgumentNullException("argument");
            if (argument.BoundName == null)
                throw new InvalidOperationException("The argument is not bound to an argument of this activity.");
            return GetArgumentLocation(argument.BoundName);
        }

        internal Location GetArgumentLocation(string name)
        {
            Location l;
            if (!Instance.Arguments.TryGetValue(name, out l))
                throw new InvalidOperationException(string.Format("The argument '{0}' does not belong to activity '{1}'.", name, Instance.Activity.DisplayName));
            return l;
        }

        internal Location GetVariableLocation(Variable variable)
        {
            return Scope.Find(variable);
        }

        public Location<T> GetLocation<T>(LocationReference locationReference)
        {
            return (Location<T>)locationReference.GetLocation(this);
        }

        public T GetValue<T>(LocationReference locationReference)
        {
            return (T)locationReference.GetLocation(this).Value;
        }

        public void SetValue<T>(LocationReference locationReference, T value)
        {
            locationReference.GetLocation(this).Value = value;
        }

        public T GetValue<T>(InArgument<T> argument) { return (T)Conversion.To(GetArgumentLocation(argument).Value, typeof(T)); }
        public T GetValue<T>(OutArgument<T> argument) { return (T)Conversion.To(GetArgumentLocation(argument).Value, typeof(T)); }
        public T GetValue<T>(InOutArgument<T> argument) { return (T)Conversion.To(GetArgumentLocation(argument).Value, typeof(T)); }
        public object GetValue(Argument argument) { return GetArgumentLocation(argument).Value; }
        public object GetValue(RuntimeArgument runtimeArgument) { return GetArgumentLocation(runtimeArgument.Name).Value; }

        public void SetValue<T>(InArgument<T> argument, T value) { if (argument == null) throw new ArgumentNullException("argument"); GetArgumentLocation(argument).Value = value; }
        public void SetValue<T>(OutArgument<T> argument, T value) { if (argument == null) throw new ArgumentNullException("argument"); GetArgumentLocation(argument).Value = value; }
        public void SetValue<T>(InOutArgument<T> argument, T value) { if (argument == null) throw new ArgumentNullException("argument"); GetArgumentLocation(argument).Value = value; }
        public void SetValue(Argument argument, object value) { if (argument == null) throw new ArgumentNullException("argument"); GetArgumentLocation(argument).Value = value; }
    }

    public class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(ActivityInstance instance, ActivityExecutor executor) : base(instance, executor) { }

        public void Track(CustomTrackingRecord record)
        {
            Executor.TrackCustom(Instance, record);
        }
    }

    public class NativeActivityContext : ActivityContext
    {
        internal NativeActivityContext(ActivityInstance instance, ActivityExecutor executor) : base(instance, executor) { }

        public bool IsCancellationRequested { get { return Instance.CancelRequested; } }

        public T GetValue<T>(Variable<T> variable) { return (T)GetVariableLocation(variable).Value; }
        public object GetValue(Variable variable) { return GetVariableLocation(variable).Value; }
        public void SetValue<T>(Variable<T> variable, T value) { GetVariableLocation(variable).Value = value; }
        public void SetValue(Variable variable, object value) { GetVariableLocation(variable).Value = value; }

        public Bookmark CreateBookmark(string name) { return Executor.CreateBookmark(Instance, name, null, BookmarkOptions.None); }
        public Bookmark CreateBookmark(string name, BookmarkCallback callback) { return Executor.CreateBookmark(Instance, name, callback, BookmarkOptions.None); }
        public Bookmark CreateBookmark(string name, BookmarkCallback callback, BookmarkOptions options) { return Executor.CreateBookmark(Instance, name, callback, options); }
        public Bookmark CreateBookmark() { return Executor.CreateBookmark(Instance, null, null, BookmarkOptions.None); }
        public Bookmark CreateBookmark(BookmarkCallback callback) { return Executor.CreateBookmark(Instance, null, callback, BookmarkOptions.None); }
        public Bookmark CreateBookmark(BookmarkCallback callback, BookmarkOptions options) { return Executor.CreateBookmark(Instance, null, callback, options); }

        public bool RemoveBookmark(string name) { return Executor.RemoveBookmark(Instance, name); }
        public bool RemoveBookmark(Bookmark bookmark) { return bookmark != null && Executor.RemoveBookmark(Instance, bookmark.Key); }
        public void RemoveAllBookmarks() { Executor.RemoveAllBookmarks(Instance); }

        public BookmarkResumptionResult ResumeBookmark(Bookmark bookmark, object value)
        {
            return Executor.ResumeBookmark(bookmark.Key, value, false);
        }

        public ActivityInstance ScheduleActivity(Activity activity) { return Executor.ScheduleChild(Instance, activity, null, null); }
        public ActivityInstance ScheduleActivity(Activity activity, CompletionCallback onCompleted) { return Executor.ScheduleChild(Instance, activity, onCompleted, null); }
        public ActivityInstance ScheduleActivity(Activity activity, FaultCallback onFaulted) { return Executor.ScheduleChild(Instance, activity, null, onFaulted); }
        public ActivityInstance ScheduleActivity(Activity activity, CompletionCallback onCompleted, FaultCallback onFaulted) { return Executor.ScheduleChild(Instance, activity, onCompleted, onFaulted); }
        public ActivityInstance ScheduleActivity<TResult>(Activity<TResult> activity, CompletionCallback<TResult> onCompleted, FaultCallback onFaulted) { return Executor.ScheduleChild(Instance, activity, onCompleted, onFaulted); }

        public ReadOnlyCollection<ActivityInstance> GetChildren() { return new ReadOnlyCollection<ActivityInstance>(new List<ActivityInstance>(Instance.Children)); }

        public void CancelChildren() { Executor.CancelChildren(Instance); }
        public void CancelChild(ActivityInstance activityInstance) { Executor.Cancel(activityInstance); }
        public void MarkCanceled() { Instance.MarkedCanceled = true; }

        public void Abort() { Abort(null); }
        public void Abort(Exception reason) { Executor.AbortInstance(reason); }

        public void Track(CustomTrackingRecord record)
        {
            Executor.TrackCustom(Instance, record);
        }
    }

    public sealed class NativeActivityFaultContext : NativeActivityContext
    {
        internal bool Handled;

        internal NativeActivityFaultContext(ActivityInstance instance, ActivityExecutor executor) : base(instance, executor) { }

        public void HandleFault() { Handled = true; }
    }

    /// <summary>The variables and arguments an activity can see, as properties (by name).</summary>
    public sealed class WorkflowDataContext : CustomTypeDescriptor, INotifyPropertyChanged, IDisposable
    {
        readonly Scope scope;

        internal WorkflowDataContext(Scope scope)
        {
            this.scope = scope;
        }

        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public override PropertyDescriptorCollection GetProperties()
        {
            var list = new List<PropertyDescriptor>();
            foreach (KeyValuePair<string, Location> p in scope.Visible())
                list.Add(new LocationPropertyDescriptor(p.Key, p.Value));
            return new PropertyDescriptorCollection(list.ToArray());
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        public void Dispose() { }

        sealed class LocationPropertyDescriptor : PropertyDescriptor
        {
            readonly Location location;

            internal LocationPropertyDescriptor(string name, Location location) : base(name, null)
            {
                this.location = location;
            }

            public override Type ComponentType { get { return typeof(WorkflowDataContext); } }
            public override bool IsReadOnly { get { return false; } }
            public override Type PropertyType { get { return location.LocationType; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return location.Value; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { location.Value = value; }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
