// Added for the build: the exceptions with which a workflow instance is ended on purpose, written
// from their callers. The activities throw TORDALIOWorkflow2JobServerException when the work was
// handed to the job server (StartJob) and TORDALIOWorkflow2ExternJobException when it was handed
// to an external job (StartExternJob); the approval service terminates an instance with
// TORDALIOWorkflowCanceldByUserException when a user cancels it. The service's completion handler
// tells the three apart from real failures by their type.
namespace common_cs.TORDALIO_Exceptions
{
    public class TORDALIOWorkflow2JobServerException : TORDALIOException
    {
        public TORDALIOWorkflow2JobServerException()
        {
        }
    }

    public class TORDALIOWorkflow2ExternJobException : TORDALIOException
    {
        public TORDALIOWorkflow2ExternJobException()
        {
        }
    }

    public class TORDALIOWorkflowCanceldByUserException : TORDALIOException
    {
        public TORDALIOWorkflowCanceldByUserException(string sMessage)
            : base(sMessage)
        {
        }
    }
}
