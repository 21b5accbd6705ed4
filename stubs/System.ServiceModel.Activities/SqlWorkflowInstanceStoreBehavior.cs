// Stand-in for System.ServiceModel.Activities.Description.SqlWorkflowInstanceStoreBehavior: the
// behavior gives workflow services (WorkflowServiceHost) a SqlWorkflowInstanceStore. The approval
// server's hosts add it to a plain ServiceHost, where it has nothing to configure (the service
// makes its own stores), so it keeps its settings and adds nothing to the host.
using System.Collections.ObjectModel;
using System.Reflection;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Activities.DurableInstancing;

[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.30319.0")]
[assembly: AssemblyTitle("System.ServiceModel.Activities (stand-in)")]

namespace System.ServiceModel.Activities.Description
{
    public class SqlWorkflowInstanceStoreBehavior : IServiceBehavior
    {
        public SqlWorkflowInstanceStoreBehavior() : this(null) { }

        public SqlWorkflowInstanceStoreBehavior(string connectionString)
        {
            ConnectionString = connectionString;
            HostLockRenewalPeriod = TimeSpan.FromSeconds(30);
            RunnableInstancesDetectionPeriod = TimeSpan.FromSeconds(5);
            InstanceCompletionAction = InstanceCompletionAction.DeleteAll;
        }

        public string ConnectionString { get; set; }
        public TimeSpan HostLockRenewalPeriod { get; set; }
        public TimeSpan RunnableInstancesDetectionPeriod { get; set; }
        public InstanceCompletionAction InstanceCompletionAction { get; set; }
        public InstanceLockedExceptionAction InstanceLockedExceptionAction { get; set; }
        public InstanceEncodingOption InstanceEncodingOption { get; set; }
        public int MaxConnectionRetries { get; set; }

        public virtual void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        public virtual void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }

        public virtual void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
