// Added for the build: names for SYS_STAPEL.ART values that WorkflowManager uses.
// SYS_STAPEL.ART holds Stapel.StackTypes. The stack a user's documents go to by default
// (InsertInDefaultStack) is the user's standard stack, found with the same query as
// Stapel's standard-stack lookup (ART = StackTypes.STANDARD). A folder that lies in a job or
// workflow is kept in the module's system stack (WorkflowManager hands job documents to
// CSystemStackManager.GetSystemStack; system stacks have ART = StackTypes.SYSTEM).
namespace UAManagement.DMS
{
    public enum StapelTyp
    {
        StapelTypArchivieren = UAManagement.Capture.Stapel.StackTypes.STANDARD
    }
}

namespace UAManagement.Capture
{
    public enum ECaptureStapelArt
    {
        Job = Stapel.StackTypes.SYSTEM
    }
}
