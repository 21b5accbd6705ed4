namespace Dralalio
{
    /// <summary>
    /// Adds nothing to CWFCompletedInfo; its constructor is empty.
    /// </summary>
    public class WorkflowInstanceInfo : CWFCompletedInfo
    {
        public WorkflowInstanceInfo()
        {

        }
    }
}
