/*
 * Four filter kinds numbered 0 to 3, so IndexField is also the default value.
 */
namespace UAManagement.CustomFilter
{
    /// <summary>
    /// Filter type 
    /// </summary>
    public enum CustomFilterTypes
    {
    
        IndexField=0,

        DocName,

        FolderName,

        WorkflowName,

    }
}
