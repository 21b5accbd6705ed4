/*
 * Result of an external job; NONE is zero, the default value.
 */
namespace UAManagement.WorkflowManagment
{
    public enum ExternJobState
    {
        NONE = 0,

        OK = 1,

        FAILURE = 2
    }
}
