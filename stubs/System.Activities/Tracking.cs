// Stand-in for System.Activities.Tracking: the records a running workflow reports (workflow
// states, activity states with their arguments and variables, custom records of the activities)
// and the profile queries that pick the records a participant receives, as the approval
// server's tracking participant subscribes to them ("*" for all).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Activities.Runtime;

namespace System.Activities.Tracking
{
    public static class ActivityStates
    {
        public const string Canceled = "Canceled";
        public const string Closed = "Closed";
        public const string Executing = "Executing";
        public const string Faulted = "Faulted";
    }

    public static class WorkflowInstanceStates
    {
        public const string Aborted = "Aborted";
        public const string Canceled = "Canceled";
        public const string Completed = "Completed";
        public const string Deleted = "Deleted";
        public const string Idle = "Idle";
        public const string Persisted = "Persisted";
        public const string Resumed = "Resumed";
        public const string Started = "Started";
        public const string Terminated = "Terminated";
        public const string UnhandledException = "UnhandledException";
        public const string Unloaded = "Unloaded";
    }

    public sealed class ActivityInfo
    {
        public ActivityInfo(string name, string id, string instanceId, string typeName)
        {
            Name = name;
            Id = id;
            InstanceId = instanceId;
            TypeName = typeName;
        }

        public string Name { get; private set; }
        public string Id { get; private set; }
        public string InstanceId { get; private set; }
        public string TypeName { get; private set; }

        public override string ToString()
        {
            return string.Format("Name={0}, ActivityId={1}, ActivityInstanceId={2}, TypeName={3}", Name, Id, InstanceId, TypeName);
        }
    }

    public abstract class TrackingRecord
    {
        readonly Dictionary<string, string> annotations = new Dictionary<string, string>();

        protected TrackingRecord(Guid instanceId)
        {
            InstanceId = instanceId;
            EventTime = DateTime.UtcNow;
            Level = TraceLevel.Info;
        }

        protected TrackingRecord(Guid instanceId, long recordNumber) : this(instanceId)
        {
            RecordNumber = recordNumber;
        }

        protected TrackingRecord(TrackingRecord record)
        {
            InstanceId = record.InstanceId;
            RecordNumber = record.RecordNumber;
            EventTime = record.EventTime;
            Level = record.Level;
            foreach (KeyValuePair<string, string> a in record.annotations)
                annotations[a.Key] = a.Value;
        }

        public Guid InstanceId { get; internal set; }
        public long RecordNumber { get; internal set; }
        public DateTime EventTime { get; private set; }
        public TraceLevel Level { get; protected set; }
        public IDictionary<string, string> Annotations { get { return annotations; } }

        protected internal abstract TrackingRecord Clone();

        public override string ToString()
        {
            return string.Format("InstanceId = {0}, RecordNumber = {1}, EventTime = {2}, Level = {3}", InstanceId, RecordNumber, EventTime, Level);
        }
    }

    public class WorkflowInstanceRecord : TrackingRecord
    {
        public WorkflowInstanceRecord(Guid instanceId, string activityDefinitionId, string state)
            : base(instanceId)
        {
            ActivityDefinitionId = activityDefinitionId;
            State = state;
        }

        public WorkflowInstanceRecord(Guid instanceId, long recordNumber, string activityDefinitionId, string state)
            : base(instanceId, recordNumber)
        {
            ActivityDefinitionId = activityDefinitionId;
            State = state;
        }

        protected WorkflowInstanceRecord(WorkflowInstanceRecord record) : base(record)
        {
            ActivityDefinitionId = record.ActivityDefinitionId;
            State = record.State;
        }

        public string ActivityDefinitionId { get; private set; }
        public string State { get; private set; }

        protected internal override TrackingRecord Clone() { return new WorkflowInstanceRecord(this); }

        public override string ToString()
        {
            return string.Format("WorkflowInstanceRecord {{ {0}, ActivityDefinitionId = {1}, State = {2} }}", base.ToString(), ActivityDefinitionId, State);
        }
    }

    public sealed class ActivityStateRecord : TrackingRecord
    {
        readonly IDictionary<string, object> arguments;
        readonly IDictionary<string, object> variables;

        internal ActivityStateRecord(Guid instanceId, long recordNumber, ActivityInfo activity, string state,
            IDictionary<string, object> arguments, IDictionary<string, object> variables)
            : base(instanceId, recordNumber)
        {
            Activity = activity;
            State = state;
            this.arguments = arguments;
            this.variables = variables;
        }

        ActivityStateRecord(ActivityStateRecord record, IDictionary<string, object> arguments, IDictionary<string, object> variables)
            : base(record)
        {
            Activity = record.Activity;
            State = record.State;
            this.arguments = arguments;
            this.variables = variables;
        }

        public ActivityInfo Activity { get; private set; }
        public string State { get; private set; }
        public IDictionary<string, object> Arguments { get { return arguments; } }
        public IDictionary<string, object> Variables { get { return variables; } }

        /// <summary>The record with the arguments and variables the query names ("*": all).</summary>
        internal ActivityStateRecord Select(Collection<string> argumentNames, Collection<string> variableNames)
        {
            return new ActivityStateRecord(this, Pick(arguments, argumentNames), Pick(variables, variableNames));
        }

        static IDictionary<string, object> Pick(IDictionary<string, object> values, Collection<string> names)
        {
            var result = new Dictionary<string, object>();
            if (names.Contains("*"))
                return new ReadOnlyDictionaryWrapper(values);
            foreach (string n in names)
                if (values.ContainsKey(n))
                    result[n] = values[n];
            return new ReadOnlyDictionaryWrapper(result);
        }

        protected internal override TrackingRecord Clone() { return new ActivityStateRecord(this, arguments, variables); }

        public override string ToString()
        {
            return string.Format("ActivityStateRecord {{ {0}, Activity {{ {1} }}, State = {2} }}", base.ToString(), Activity, State);
        }

        sealed class ReadOnlyDictionaryWrapper : Dictionary<string, object>
        {
            internal ReadOnlyDictionaryWrapper(IDictionary<string, object> values) : base(values) { }
        }
    }

    public class CustomTrackingRecord : TrackingRecord
    {
        readonly Dictionary<string, object> data = new Dictionary<string, object>();

        public CustomTrackingRecord(string name) : this(name, TraceLevel.Info) { }

        public CustomTrackingRecord(string name, TraceLevel level) : this(Guid.Empty, name, level) { }

        public CustomTrackingRecord(Guid instanceId, string name, TraceLevel level) : base(instanceId)
        {
            Name = name;
            Level = level;
        }

        protected CustomTrackingRecord(CustomTrackingRecord record) : base(record)
        {
            Name = record.Name;
            Activity = record.Activity;
            foreach (KeyValuePair<string, object> d in record.data)
                data[d.Key] = d.Value;
        }

        public string Name { get; private set; }
        public ActivityInfo Activity { get; internal set; }
        public IDictionary<string, object> Data { get { return data; } }

        internal void Stamp(Guid instanceId, long recordNumber, ActivityInfo activity)
        {
            InstanceId = instanceId;
            RecordNumber = recordNumber;
            Activity = activity;
        }

        protected internal override TrackingRecord Clone() { return new CustomTrackingRecord(this); }

        public override string ToString()
        {
            return string.Format("CustomTrackingRecord {{ {0}, Name = {1}, Activity {{ {2} }} }}", base.ToString(), Name, Activity);
        }
    }

    public abstract class TrackingParticipant
    {
        protected TrackingParticipant() { }

        public virtual TrackingProfile TrackingProfile { get; set; }

        protected internal abstract void Track(TrackingRecord record, TimeSpan timeout);
    }

    public class TrackingProfile
    {
        readonly Collection<TrackingQuery> queries = new Collection<TrackingQuery>();

        public TrackingProfile() { }

        public string Name { get; set; }
        public string ActivityDefinitionId { get; set; }
        public Collection<TrackingQuery> Queries { get { return queries; } }
    }

    public abstract class TrackingQuery
    {
        readonly Dictionary<string, string> annotations = new Dictionary<string, string>();

        protected TrackingQuery() { }

        public IDictionary<string, string> QueryAnnotations { get { return annotations; } }
    }

    public class WorkflowInstanceQuery : TrackingQuery
    {
        readonly Collection<string> states = new Collection<string>();

        public WorkflowInstanceQuery() { }

        public Collection<string> States { get { return states; } }
    }

    public class ActivityStateQuery : TrackingQuery
    {
        readonly Collection<string> states = new Collection<string>();
        readonly Collection<string> arguments = new Collection<string>();
        readonly Collection<string> variables = new Collection<string>();

        public ActivityStateQuery() { ActivityName = "*"; }

        public string ActivityName { get; set; }
        public Collection<string> States { get { return states; } }
        public Collection<string> Arguments { get { return arguments; } }
        public Collection<string> Variables { get { return variables; } }
    }

    public class CustomTrackingQuery : TrackingQuery
    {
        public CustomTrackingQuery() { }

        public string Name { get; set; }
        public string ActivityName { get; set; }
    }

    /// <summary>Which records of a run a profile lets through, and with which data.</summary>
    static class TrackingFilter
    {
        static bool Match(string pattern, string value)
        {
            return pattern == "*" || string.Equals(pattern, value, StringComparison.Ordinal);
        }

        static bool Any(Collection<string> states, string value)
        {
            foreach (string s in states)
                if (Match(s, value))
                    return true;
            return false;
        }

        internal static TrackingRecord Select(TrackingProfile profile, TrackingRecord record)
        {
            if (profile == null)
                return record;
            foreach (TrackingQuery q in profile.Queries)
            {
                var wq = q as WorkflowInstanceQuery;
                var wr = record as WorkflowInstanceRecord;
                if (wq != null && wr != null && Any(wq.States, wr.State))
                    return record;
                var aq = q as ActivityStateQuery;
                var ar = record as ActivityStateRecord;
                if (aq != null && ar != null && Match(aq.ActivityName ?? "*", ar.Activity.Name) && Any(aq.States, ar.State))
                    return ar.Select(aq.Arguments, aq.Variables);
                var cq = q as CustomTrackingQuery;
                var cr = record as CustomTrackingRecord;
                if (cq != null && cr != null && Match(cq.Name ?? "*", cr.Name) && (cr.Activity == null || Match(cq.ActivityName ?? "*", cr.Activity.Name)))
                    return record;
            }
            return null;
        }
    }
}
