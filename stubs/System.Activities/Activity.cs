// Stand-in for System.Activities (Windows Workflow Foundation 4): the activity model. Written from
// the suite's callers (ActivityLib's activities, Types, ApproveService): the activity base classes
// with the virtual members the activities override (CacheMetadata, Execute, Cancel,
// CanInduceIdle), the metadata they fill (validation errors, default extensions) and the workflow
// built from XAML (DynamicActivity, ActivityBuilder). The plain engine that runs them is in
// Runtime.cs; only what the suite uses is here.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Markup;
using System.Activities.Runtime;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.30319.0")]
[assembly: AssemblyTitle("System.Activities (stand-in)")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities.Statements")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities.Expressions")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "Microsoft.VisualBasic.Activities")]

namespace System.Activities
{
    public abstract class Activity
    {
        string displayName;
        internal Activity runtimeImplementation;
        internal MetadataBag metadata;
        internal Activity parentActivity;

        protected Activity()
        {
            displayName = GetType().Name;
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        /// <summary>The place of the activity in its workflow ("1", "1.2", ...), given when the
        /// workflow is prepared for a run.</summary>
        public string Id { get; internal set; }

        public virtual Version ImplementationVersion { get; set; }

        /// <summary>Builds the activity's body; the workflow loaded from XAML sets it.</summary>
        protected virtual Func<Activity> Implementation { get; set; }

        internal Func<Activity> ImplementationFactory { get { return Implementation; } }

        protected virtual void CacheMetadata(ActivityMetadata metadata)
        {
            metadata.Bag.AddReflected(this);
        }

        /// <summary>Fills the bag of this activity (children, variables, arguments, errors).</summary>
        internal virtual void InternalCacheMetadata(MetadataBag bag)
        {
            CacheMetadata(new ActivityMetadata(bag));
            Func<Activity> f = Implementation;
            if (f != null)
            {
                runtimeImplementation = f();
                if (runtimeImplementation != null)
                    bag.ImplementationChildren.Add(runtimeImplementation);
            }
        }

        /// <summary>Runs the activity: an activity with a body schedules the body.</summary>
        internal virtual void InternalExecute(ActivityInstance instance, ActivityExecutor executor)
        {
            if (runtimeImplementation != null)
                executor.ScheduleChild(instance, runtimeImplementation, null, null);
        }

        internal virtual void InternalCancel(ActivityInstance instance, ActivityExecutor executor)
        {
            executor.CancelChildren(instance);
        }

        internal virtual bool InternalCanInduceIdle { get { return false; } }

        public override string ToString()
        {
            return Id + ": " + DisplayName;
        }
    }

    public abstract class ActivityWithResult : Activity
    {
        internal OutArgument result;

        internal ActivityWithResult() { }

        public Type ResultType { get { return InternalResultType; } }

        internal abstract Type InternalResultType { get; }

        public OutArgument Result
        {
            get { return result; }
            set { result = value; }
        }
    }

    public abstract class Activity<TResult> : ActivityWithResult
    {
        protected Activity() { }

        internal override Type InternalResultType { get { return typeof(TResult); } }

        public new OutArgument<TResult> Result
        {
            get { return (OutArgument<TResult>)result; }
            set { result = value; }
        }

        public static implicit operator Activity<TResult>(TResult constValue)
        {
            return new System.Activities.Expressions.Literal<TResult>(constValue);
        }
    }

    public abstract class CodeActivity : Activity
    {
        protected CodeActivity() { }

        protected abstract void Execute(CodeActivityContext context);

        protected sealed override void CacheMetadata(ActivityMetadata metadata)
        {
            CacheMetadata(new CodeActivityMetadata(metadata.Bag));
        }

        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            metadata.Bag.AddReflected(this);
        }

        internal override void InternalExecute(ActivityInstance instance, ActivityExecutor executor)
        {
            Execute(new CodeActivityContext(instance, executor));
        }
    }

    public abstract class CodeActivity<TResult> : Activity<TResult>
    {
        protected CodeActivity() { }

        protected abstract TResult Execute(CodeActivityContext context);

        protected sealed override void CacheMetadata(ActivityMetadata metadata)
        {
            CacheMetadata(new CodeActivityMetadata(metadata.Bag));
        }

        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            metadata.Bag.AddReflected(this);
        }

        internal override void InternalExecute(ActivityInstance instance, ActivityExecutor executor)
        {
            var context = new CodeActivityContext(instance, executor);
            TResult value = Execute(context);
            if (Result != null)
                context.SetValue(Result, value);
        }
    }

    public abstract class NativeActivity : Activity
    {
        protected NativeActivity() { }

        protected virtual bool CanInduceIdle { get { return false; } }

        protected abstract void Execute(NativeActivityContext context);

        protected virtual void Abort(NativeActivityAbortContext context) { }

        protected virtual void Cancel(NativeActivityContext context)
        {
            context.CancelChildren();
            if (context.Instance.Children.Count == 0)
                context.MarkCanceled();
        }

        protected sealed override void CacheMetadata(ActivityMetadata metadata)
        {
            CacheMetadata(new NativeActivityMetadata(metadata.Bag));
        }

        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.Bag.AddReflected(this);
        }

        internal override void InternalExecute(ActivityInstance instance, ActivityExecutor executor)
        {
            Execute(new NativeActivityContext(instance, executor));
        }

        internal override void InternalCancel(ActivityInstance instance, ActivityExecutor executor)
        {
            Cancel(new NativeActivityContext(instance, executor));
        }

        internal override bool InternalCanInduceIdle { get { return CanInduceIdle; } }
    }

    public abstract class NativeActivity<TResult> : Activity<TResult>
    {
        protected NativeActivity() { }

        protected virtual bool CanInduceIdle { get { return false; } }

        protected abstract void Execute(NativeActivityContext context);

        protected virtual void Abort(NativeActivityAbortContext context) { }

        protected virtual void Cancel(NativeActivityContext context)
        {
            context.CancelChildren();
            if (context.Instance.Children.Count == 0)
                context.MarkCanceled();
        }

        protected sealed override void CacheMetadata(ActivityMetadata metadata)
        {
            CacheMetadata(new NativeActivityMetadata(metadata.Bag));
        }

        protected virtual void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.Bag.AddReflected(this);
        }

        internal override void InternalExecute(ActivityInstance instance, ActivityExecutor executor)
        {
            Execute(new NativeActivityContext(instance, executor));
        }

        internal override void InternalCancel(ActivityInstance instance, ActivityExecutor executor)
        {
            Cancel(new NativeActivityContext(instance, executor));
        }

        internal override bool InternalCanInduceIdle { get { return CanInduceIdle; } }
    }

    public sealed class NativeActivityAbortContext : ActivityContext
    {
        internal NativeActivityAbortContext(ActivityInstance instance, ActivityExecutor executor, Exception reason)
            : base(instance, executor)
        {
            Reason = reason;
        }

        public Exception Reason { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OverloadGroupAttribute : Attribute
    {
        public OverloadGroupAttribute() { }
        public OverloadGroupAttribute(string groupName) { GroupName = groupName; }
        public string GroupName { get; set; }
    }

    /// <summary>The workflow built from XAML: its arguments (x:Members) and its body.</summary>
    [ContentProperty("Implementation")]
    public sealed class DynamicActivity : Activity
    {
        readonly PropertyCollection properties = new PropertyCollection();
        readonly Collection<Attribute> attributes = new Collection<Attribute>();

        public DynamicActivity() { }

        public string Name { get; set; }

        public Collection<Attribute> Attributes { get { return attributes; } }

        public KeyedCollection<string, DynamicActivityProperty> Properties { get { return properties; } }

        public new Func<Activity> Implementation
        {
            get { return base.Implementation; }
            set { base.Implementation = value; }
        }

        internal override void InternalCacheMetadata(MetadataBag bag)
        {
            foreach (DynamicActivityProperty p in properties)
            {
                ArgumentDirection dir;
                Type t = ArgumentTypes.ElementType(p.Type, out dir);
                if (t == null)
                    continue;
                var ra = new RuntimeArgument(p.Name, t, dir);
                ra.BoundArgument = p.Value as Argument;
                bag.Arguments.Add(ra);
            }
            Func<Activity> f = Implementation;
            if (f != null)
            {
                runtimeImplementation = f();
                if (runtimeImplementation != null)
                    bag.ImplementationChildren.Add(runtimeImplementation);
            }
        }
    }

    public class DynamicActivityProperty
    {
        readonly Collection<Attribute> attributes = new Collection<Attribute>();

        public DynamicActivityProperty() { }

        public Collection<Attribute> Attributes { get { return attributes; } }

        public string Name { get; set; }

        public Type Type { get; set; }

        /// <summary>Default of the argument (an InArgument with its expression), or null.</summary>
        public object Value { get; set; }

        public override string ToString()
        {
            return Type != null && Name != null ? "Property: " + Type.Name + " " + Name : string.Empty;
        }
    }

    /// <summary>A workflow being edited: its arguments and its body (CTemplateBuilder).</summary>
    [ContentProperty("Implementation")]
    public sealed class ActivityBuilder
    {
        readonly PropertyCollection properties = new PropertyCollection();
        readonly Collection<Attribute> attributes = new Collection<Attribute>();

        public ActivityBuilder() { }

        public string Name { get; set; }

        public Collection<Attribute> Attributes { get { return attributes; } }

        public KeyedCollection<string, DynamicActivityProperty> Properties { get { return properties; } }

        public Activity Implementation { get; set; }
    }

    sealed class PropertyCollection : KeyedCollection<string, DynamicActivityProperty>
    {
        protected override string GetKeyForItem(DynamicActivityProperty item)
        {
            return item.Name;
        }
    }
}

namespace System.Activities.Debugger
{
    public class SourceLocation
    {
        public SourceLocation(string fileName, int line)
        {
            FileName = fileName;
            StartLine = line;
            EndLine = line;
        }

        public string FileName { get; private set; }
        public int StartLine { get; private set; }
        public int EndLine { get; private set; }
    }
}
