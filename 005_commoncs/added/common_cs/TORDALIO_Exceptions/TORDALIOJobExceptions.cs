// Added for the build: the exceptions with which a job server workflow (the WF3 job dlls run by
// UAServiceLib's ServiceUA) ends on purpose, written from the job server's termination handler:
// TORDALIOJobCanceldException when the job was cancelled (AbortJobInstance puts it into the cancel
// service the activities watch), TORDALIOJobException for a failure the job itself reports. The
// handler sets the job to Interupted for the first and to Error for the second.
namespace common_cs.TORDALIO_Exceptions
{
    public class TORDALIOJobCanceldException : TORDALIOException
    {
        public TORDALIOJobCanceldException(string sMessage)
            : base(sMessage)
        {
        }
    }

    public class TORDALIOJobException : TORDALIOException
    {
        public TORDALIOJobException(string sMessage)
            : base(sMessage)
        {
        }
    }
}
