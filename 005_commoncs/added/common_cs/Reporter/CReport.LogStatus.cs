// Own member that the first commit lacks (UAView's HeftViewWnd): the type of the logging delegate
// that the viewer windows build around CReport.ReportStatus.
namespace common_cs.Reporter
{
    public static partial class CReport
    {
        public delegate void LogStatus(string message);
    }
}
