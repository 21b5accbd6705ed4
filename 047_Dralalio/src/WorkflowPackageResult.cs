/*
 * Result holders for workflow package and template operations. Each pairs a file name with
 * CWorkflowInfo entries and a PacketInfo error. Only WorkflowPackageResult starts with an empty
 * array and a new PacketInfo, so neither is null.
 */
using Dralalio.ApproveService;

namespace Dralalio
{
    public class WorkflowPackageResult
    {
        public CWorkflowInfo[] WorkflowInfo;

        public string FileName;

        public PacketInfo Error;

        public WorkflowPackageResult()
        {
            this.Error = new PacketInfo();
            this.WorkflowInfo = new CWorkflowInfo[] { };
        }
    }


    /// <summary>
    /// There is no constructor here, so WorkflowInfo and Error start as null.
    /// </summary>
    public class TemplatePackageResult
    {
        public int WorkflowErrorCount;

        public string FileName;

        public CWorkflowInfo[] WorkflowInfo;

        public ApproveService.PacketInfo Error;
    }
}
