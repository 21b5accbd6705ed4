// Missing own type: Dralalio.Workflow.Helper.Disconnect, with which WorkflowManager.Packages.cs
// closes its approval service proxies; the same as WorkflowManager.Disconnect (close the channel,
// abort it when it has faulted or timed out).
using Dralalio.ApproveService;

namespace Dralalio.Workflow
{
    public static class Helper
    {
        public static void Disconnect(IApproveService service)
        {
            WorkflowManager.Disconnect(service);
        }
    }
}
