// Stand-in for System.Activities.DurableInstancing (in System.Activities): the persistence
// commands WorkflowApplication and the approval server send to an instance store (create and
// delete an instance owner with its workflow host type, save, load, load the next runnable
// instance) and the event a store raises when an owner has a runnable instance. Mono's own
// System.Runtime.DurableInstancing carries them to the store.
using System.Collections.Generic;
using System.Runtime.DurableInstancing;
using System.Xml.Linq;

namespace System.Activities.DurableInstancing
{
    static class CommandNames
    {
        internal static readonly XNamespace Ns = XNamespace.Get("urn:schemas-microsoft-com:System.Activities.Persistence/command");
    }

    public sealed class CreateWorkflowOwnerCommand : InstancePersistenceCommand
    {
        readonly Dictionary<XName, InstanceValue> metadata = new Dictionary<XName, InstanceValue>();

        public CreateWorkflowOwnerCommand() : base(CommandNames.Ns.GetName("CreateWorkflowOwner")) { }

        public IDictionary<XName, InstanceValue> InstanceOwnerMetadata { get { return metadata; } }

        protected internal override bool IsTransactionEnlistmentOptional { get { return metadata.Count == 0; } }

        protected internal override void Validate(InstanceView view)
        {
            if (view.IsBoundToInstanceOwner)
                throw new InvalidOperationException("Der Handle hat schon einen Instanzbesitzer.");
        }
    }

    public sealed class DeleteWorkflowOwnerCommand : InstancePersistenceCommand
    {
        public DeleteWorkflowOwnerCommand() : base(CommandNames.Ns.GetName("DeleteWorkflowOwner")) { }

        protected internal override bool IsTransactionEnlistmentOptional { get { return true; } }

        protected internal override void Validate(InstanceView view)
        {
            if (!view.IsBoundToInstanceOwner)
                throw new InvalidOperationException("Der Handle hat keinen Instanzbesitzer.");
        }
    }

    public sealed class SaveWorkflowCommand : InstancePersistenceCommand
    {
        readonly Dictionary<XName, InstanceValue> data = new Dictionary<XName, InstanceValue>();
        readonly Dictionary<XName, InstanceValue> metadata = new Dictionary<XName, InstanceValue>();

        public SaveWorkflowCommand() : base(CommandNames.Ns.GetName("SaveWorkflow")) { }

        public bool UnlockInstance { get; set; }
        public bool CompleteInstance { get; set; }
        public IDictionary<XName, InstanceValue> InstanceData { get { return data; } }
        public IDictionary<XName, InstanceValue> InstanceMetadataChanges { get { return metadata; } }

        protected internal override bool AutomaticallyAcquiringLock { get { return true; } }

        protected internal override void Validate(InstanceView view)
        {
            if (!view.IsBoundToInstanceOwner)
                throw new InvalidOperationException("Zum Speichern muss der Handle einen Instanzbesitzer haben.");
        }
    }

    public sealed class LoadWorkflowCommand : InstancePersistenceCommand
    {
        public LoadWorkflowCommand() : base(CommandNames.Ns.GetName("LoadWorkflow")) { }

        public bool AcceptUninitializedInstance { get; set; }

        protected internal override bool AutomaticallyAcquiringLock { get { return true; } }

        protected internal override void Validate(InstanceView view)
        {
            if (!view.IsBoundToInstance)
                throw new InvalidOperationException("Zum Laden muss der Handle eine Instanz-Id haben.");
            if (!view.IsBoundToInstanceOwner)
                throw new InvalidOperationException("Zum Laden muss der Handle einen Instanzbesitzer haben.");
        }
    }

    public sealed class TryLoadRunnableWorkflowCommand : InstancePersistenceCommand
    {
        public TryLoadRunnableWorkflowCommand() : base(CommandNames.Ns.GetName("TryLoadRunnableWorkflow")) { }

        protected internal override bool AutomaticallyAcquiringLock { get { return true; } }

        protected internal override void Validate(InstanceView view)
        {
            if (!view.IsBoundToInstanceOwner)
                throw new InvalidOperationException("Zum Laden muss der Handle einen Instanzbesitzer haben.");
            if (view.IsBoundToInstance)
                throw new InvalidOperationException("Der Handle hat schon eine Instanz.");
        }
    }

    /// <summary>Signalled to an instance owner whose store holds a runnable instance of the
    /// owner's workflow host type.</summary>
    public sealed class HasRunnableWorkflowEvent : InstancePersistenceEvent<HasRunnableWorkflowEvent>
    {
        public HasRunnableWorkflowEvent() : base(XNamespace.Get("urn:schemas-microsoft-com:System.Activities.Persistence/events").GetName("HasRunnableWorkflow")) { }
    }
}
