// Stand-in for System.Activities.Statements: the control flow the suite's workflows are built
// from (Flowchart with FlowStep/FlowDecision/FlowSwitch, Sequence, Parallel, If, Assign, Delay)
// and the timer extension ActivityLib's external-user step registers its time limit with.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Markup;
using System.Activities.Hosting;
using System.Activities.Runtime;

namespace System.Activities.Statements
{
    [ContentProperty("Activities")]
    public sealed class Sequence : NativeActivity
    {
        readonly Collection<Activity> activities = new Collection<Activity>();
        readonly Collection<Variable> variables = new Collection<Variable>();

        public Sequence() { }

        public Collection<Variable> Variables { get { return variables; } }

        public Collection<Activity> Activities { get { return activities; } }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.SetChildrenCollection(activities);
            metadata.SetVariablesCollection(variables);
        }

        protected override void Execute(NativeActivityContext context)
        {
            ScheduleFrom(context, 0);
        }

        void ScheduleFrom(NativeActivityContext context, int index)
        {
            for (; index < activities.Count; index++)
            {
                if (activities[index] == null)
                    continue;
                context.Instance.Properties["index"] = index;
                context.ScheduleActivity(activities[index], OnChildCompleted);
                return;
            }
        }

        void OnChildCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            if (context.IsCancellationRequested || completedInstance.State != ActivityInstanceState.Closed)
            {
                if (context.IsCancellationRequested) context.MarkCanceled();
                return;
            }
            ScheduleFrom(context, (int)context.Instance.Properties["index"] + 1);
        }
    }

    [ContentProperty("Branches")]
    public sealed class Parallel : NativeActivity
    {
        readonly Collection<Activity> branches = new Collection<Activity>();
        readonly Collection<Variable> variables = new Collection<Variable>();

        public Parallel() { }

        public Collection<Variable> Variables { get { return variables; } }

        public Activity<bool> CompletionCondition { get; set; }

        public Collection<Activity> Branches { get { return branches; } }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.SetChildrenCollection(branches);
            metadata.SetVariablesCollection(variables);
        }

        protected override void Execute(NativeActivityContext context)
        {
            foreach (Activity branch in branches)
                if (branch != null)
                    context.ScheduleActivity(branch, OnBranchCompleted);
        }

        void OnBranchCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            if (CompletionCondition != null && context.Instance.Children.Count > 0
                && (bool)Conversion.To(context.Executor.Evaluate(CompletionCondition, context.Scope), typeof(bool)))
            {
                context.CancelChildren();
            }
        }
    }

    public abstract class FlowNode
    {
        internal FlowNode() { }

        internal abstract IEnumerable<FlowNode> Successors { get; }
    }

    [ContentProperty("Action")]
    public sealed class FlowStep : FlowNode
    {
        public FlowStep() { }

        public Activity Action { get; set; }

        public FlowNode Next { get; set; }

        internal override IEnumerable<FlowNode> Successors { get { yield return Next; } }
    }

    public sealed class FlowDecision : FlowNode
    {
        public FlowDecision() { }

        public FlowDecision(Activity<bool> condition) { Condition = condition; }

        public Activity<bool> Condition { get; set; }

        public FlowNode True { get; set; }

        public FlowNode False { get; set; }

        public string DisplayName { get; set; }

        internal override IEnumerable<FlowNode> Successors
        {
            get
            {
                yield return True;
                yield return False;
            }
        }
    }

    public sealed class FlowSwitch<T> : FlowNode
    {
        readonly Dictionary<T, FlowNode> cases = new Dictionary<T, FlowNode>();

        public FlowSwitch() { }

        public Activity<T> Expression { get; set; }

        public FlowNode Default { get; set; }

        public IDictionary<T, FlowNode> Cases { get { return cases; } }

        public string DisplayName { get; set; }

        internal FlowNode Select(object value)
        {
            FlowNode next;
            if (value != null && cases.TryGetValue((T)Conversion.To(value, typeof(T)), out next))
                return next;
            return Default;
        }

        internal override IEnumerable<FlowNode> Successors
        {
            get
            {
                foreach (FlowNode n in cases.Values) yield return n;
                yield return Default;
            }
        }
    }

    [ContentProperty("Nodes")]
    public sealed class Flowchart : NativeActivity
    {
        readonly Collection<Variable> variables = new Collection<Variable>();
        readonly Collection<FlowNode> nodes = new Collection<FlowNode>();
        List<FlowNode> ordered;

        public Flowchart() { }

        public bool ValidateUnconnectedNodes { get; set; }

        public Collection<Variable> Variables { get { return variables; } }

        public FlowNode StartNode { get; set; }

        public Collection<FlowNode> Nodes { get { return nodes; } }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            metadata.SetVariablesCollection(variables);
            // Every node reachable from the start and every listed node, in a fixed order: the
            // position of the running step is what a persisted instance keeps.
            ordered = new List<FlowNode>();
            var seen = new HashSet<FlowNode>();
            var stack = new Stack<FlowNode>();
            var roots = new List<FlowNode>();
            roots.Add(StartNode);
            roots.AddRange(nodes);
            foreach (FlowNode root in roots)
            {
                stack.Push(root);
                while (stack.Count > 0)
                {
                    FlowNode n = stack.Pop();
                    if (n == null || !seen.Add(n))
                        continue;
                    ordered.Add(n);
                    var next = new List<FlowNode>(n.Successors);
                    for (int i = next.Count - 1; i >= 0; i--)
                        stack.Push(next[i]);
                }
            }
            foreach (FlowNode n in ordered)
            {
                var step = n as FlowStep;
                if (step != null && step.Action != null)
                    metadata.AddChild(step.Action);
                var decision = n as FlowDecision;
                if (decision != null && decision.Condition == null)
                    metadata.AddValidationError("Die Bedingung einer FlowDecision ist nicht gesetzt.");
            }
        }

        protected override void Execute(NativeActivityContext context)
        {
            RunFrom(context, StartNode);
        }

        void RunFrom(NativeActivityContext context, FlowNode node)
        {
            while (node != null)
            {
                var step = node as FlowStep;
                if (step != null)
                {
                    if (step.Action != null)
                    {
                        context.Instance.Properties["node"] = ordered.IndexOf(step);
                        context.ScheduleActivity(step.Action, OnStepCompleted);
                        return;
                    }
                    node = step.Next;
                    continue;
                }
                var decision = node as FlowDecision;
                if (decision != null)
                {
                    bool value = (bool)Conversion.To(context.Executor.Evaluate(decision.Condition, context.Scope), typeof(bool));
                    node = value ? decision.True : decision.False;
                    continue;
                }
                Type t = node.GetType();
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(FlowSwitch<>))
                {
                    object expression = t.GetProperty("Expression").GetValue(node, null);
                    object value = context.Executor.Evaluate((ActivityWithResult)expression, context.Scope);
                    node = (FlowNode)t.GetMethod("Select", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(node, new object[] { value });
                    continue;
                }
                throw new NotSupportedException("Unbekannter Knoten im Flowchart: " + t.Name);
            }
        }

        void OnStepCompleted(NativeActivityContext context, ActivityInstance completedInstance)
        {
            if (context.IsCancellationRequested || completedInstance.State != ActivityInstanceState.Closed)
            {
                if (context.IsCancellationRequested) context.MarkCanceled();
                return;
            }
            var step = (FlowStep)ordered[(int)context.Instance.Properties["node"]];
            RunFrom(context, step.Next);
        }
    }

    public sealed class If : NativeActivity
    {
        public If() { }

        [RequiredArgument]
        public InArgument<bool> Condition { get; set; }

        public Activity Then { get; set; }

        public Activity Else { get; set; }

        protected override void Execute(NativeActivityContext context)
        {
            Activity next = Condition.Get(context) ? Then : Else;
            if (next != null)
                context.ScheduleActivity(next);
        }
    }

    public sealed class Assign : CodeActivity
    {
        public Assign() { }

        [RequiredArgument]
        public OutArgument To { get; set; }

        [RequiredArgument]
        public InArgument Value { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            To.Set(context, Value.Get(context));
        }
    }

    public sealed class Assign<T> : CodeActivity
    {
        public Assign() { }

        [RequiredArgument]
        public OutArgument<T> To { get; set; }

        [RequiredArgument]
        public InArgument<T> Value { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            To.Set(context, Value.Get(context));
        }
    }

    public sealed class Delay : NativeActivity
    {
        public Delay() { }

        [RequiredArgument]
        public InArgument<TimeSpan> Duration { get; set; }

        protected override bool CanInduceIdle { get { return true; } }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);
            metadata.AddDefaultExtensionProvider<TimerExtension>(() => new DurableTimerExtension());
        }

        protected override void Execute(NativeActivityContext context)
        {
            TimeSpan duration = Duration.Get(context);
            if (duration <= TimeSpan.Zero)
                return;
            Bookmark b = context.CreateBookmark();
            context.GetExtension<TimerExtension>().RegisterTimer(duration, b);
        }

        protected override void Cancel(NativeActivityContext context)
        {
            foreach (Bookmark b in context.Executor.BookmarksOf(context.Instance))
                context.GetExtension<TimerExtension>().CancelTimer(b);
            base.Cancel(context);
        }
    }

    public abstract class TimerExtension
    {
        protected TimerExtension() { }

        public void RegisterTimer(TimeSpan timeout, Bookmark bookmark)
        {
            OnRegisterTimer(timeout, bookmark);
        }

        public void CancelTimer(Bookmark bookmark)
        {
            OnCancelTimer(bookmark);
        }

        protected abstract void OnRegisterTimer(TimeSpan timeout, Bookmark bookmark);

        protected abstract void OnCancelTimer(Bookmark bookmark);
    }

    /// <summary>Timers kept with the instance: they survive unload and load, and an instance
    /// persisted with a timer is found again by its store when the time has come.</summary>
    public class DurableTimerExtension : TimerExtension, IWorkflowInstanceExtension, IDisposable
    {
        WorkflowInstanceProxy instance;

        public DurableTimerExtension() { }

        public virtual IEnumerable<object> GetAdditionalExtensions()
        {
            return null;
        }

        public virtual void SetInstance(WorkflowInstanceProxy instance)
        {
            this.instance = instance;
        }

        protected override void OnRegisterTimer(TimeSpan timeout, Bookmark bookmark)
        {
            if (instance != null)
                instance.Executor.RegisterTimer(bookmark, timeout);
        }

        protected override void OnCancelTimer(Bookmark bookmark)
        {
            if (instance != null && bookmark != null)
                instance.Executor.CancelTimer(bookmark.Key);
        }

        public virtual void Dispose() { }
    }
}
