using System.IO;
using System.IO.Compression;
using Dralalio;
using Dralalio.ApproveService;
using Tests.Shared;
using Xunit;

namespace Approval.Tests
{
    // The workflow client's results when a start or a package import fails.
    public sealed class WorkflowClientFailureTests
    {
        // A package without its data file is refused with an error, not a crash.
        [Fact]
        public void ImportOfAPackageWithoutItsDataFileReportsTheDataObjectError()
        {
            string zip = Path.GetTempFileName();
            try
            {
                using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
                using (var w = new StreamWriter(archive.CreateEntry("liesmich.txt").Open()))
                    w.Write("Workflowpaket");
                System.Data.SqlClient.SqlConnection.ClearAllPools();
                using (var server = new ApprovalServer())
                    Assert.Equal(ImportWorkflowPackageError.CREATE_DATA_OBJECT, new WorkflowManager(server.Context).ImportPackage(new FileInfo(zip)).ErrorFlag);
            }
            finally
            {
                File.Delete(zip);
                System.Data.SqlClient.SqlConnection.ClearAllPools();
            }
        }

        // With no approval server to take it, the start is reported as failed, not with no error.
        [Fact]
        public void StartWithoutAReachableServerReportsAnUnknownError()
        {
            var client = new WorkflowManager(BehindTheGate.SystemContext());

            Assert.Equal(StartWorkflowResult.WorkflowError.UNKNOWN_ERROR,
                client.StartWorkflowFromId(-1, 0, 0, 1, "SU", "su@example.org", "dokument", "workflow", "", "").Error);
        }
    }
}
