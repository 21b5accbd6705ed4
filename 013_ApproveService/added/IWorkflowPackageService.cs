// Added for the build: the interface that WorkflowService (WorkflowService.cs) names as its
// base. Neither part of WorkflowService holds a member and nothing else names the interface, so
// it declares none.
namespace ApproveService
{
    public interface IWorkflowPackageService
    {
    }
}
