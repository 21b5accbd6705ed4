// Stand-in for WF3's System.Workflow.Activities (see the project file): the sequence activity
// compiled job workflows are built on, the local-service data exchange the job server registers
// its approve/reject and cancel services with (WorkflowFactory, ServiceUA.SetTrueFalse,
// AbortJobInstance) and the rule attribute of JobData. The exchange keeps the services and hands
// them out by type; delivering their events into running workflows is the engine's part, which
// is not here (no compiled job workflow is in the tree).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Workflow.Activities
{
    public class SequenceActivity : CompositeActivity
    {
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
    }

    [Serializable]
    public class ExternalDataEventArgs : EventArgs
    {
        public ExternalDataEventArgs(Guid instanceId)
        {
            InstanceId = instanceId;
        }

        public Guid InstanceId { get; set; }
    }

    public class ExternalDataExchangeService
    {
        private readonly List<object> _services = new List<object>();

        /// <summary>
        /// A local service must implement an interface marked [ExternalDataExchange]; each
        /// service object is taken once.
        /// </summary>
        public virtual void AddService(object service)
        {
            if (service == null)
                throw new ArgumentNullException("service");
            if (!service.GetType().GetInterfaces().Any(i => i.IsDefined(typeof(ExternalDataExchangeAttribute), false)))
                throw new InvalidOperationException(string.Format("Service {0} does not implement an interface with the ExternalDataExchange attribute.", service.GetType()));
            lock (_services)
            {
                if (_services.Contains(service))
                    throw new InvalidOperationException(string.Format("Service {0} has already been added.", service.GetType()));
                _services.Add(service);
            }
        }

        /// <summary>The service that is of the given type (class or interface), or null.</summary>
        public virtual object GetService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");
            lock (_services)
            {
                return _services.FirstOrDefault(serviceType.IsInstanceOfType);
            }
        }
    }
}

namespace System.Workflow.Activities.Rules
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = true)]
    public sealed class RuleWriteAttribute : Attribute
    {
        public RuleWriteAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
