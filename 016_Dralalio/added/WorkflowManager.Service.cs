// Added for the build: the designer's dialogs (namespace Dralalio.Workflow.Designer.*) call
// WorkflowManager.CheckWorkflowService(serverInfo) and WorkflowManager.GetApproveService(serverInfo);
// by name lookup that is this window class, while the methods live in Dralalio.WorkflowManager
// (047). These two forward to them.
using UAManagement.Server;

namespace Dralalio.Workflow.Designer
{
    public partial class WorkflowManager
    {
        public static bool CheckWorkflowService(ServerInfo servInfo)
        {
            return Dralalio.WorkflowManager.CheckWorkflowService(servInfo);
        }

        public static Dralalio.ApproveService.IApproveService GetApproveService(ServerInfo servInfo)
        {
            return Dralalio.WorkflowManager.GetApproveService(servInfo);
        }
    }
}
