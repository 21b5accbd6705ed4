using System;
using System.IO;
using Xunit;

namespace Approval.Tests
{
    // The approval service's (013) export of a workflow template.
    public sealed class TemplateExportTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "template-export-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        // The export of a template whose workflow file is no longer in the workflow folder ends
        // with the copy error and writes no package (before, the error was reset and a zip without
        // the workflow and without its export data was reported as exported).
        [Fact]
        public void TemplateExportWithAMissingWorkflowFileReportsTheCopyErrorAndWritesNoPackage()
        {
            string workflowDir = Path.Combine(root, "wf");
            Directory.CreateDirectory(Path.Combine(workflowDir, "Templates"));
            File.WriteAllText(Path.Combine(workflowDir, "Templates", "Vorlage.xml"), "<Template />");
            string zip = Path.Combine(root, "export.uddwf");

            var template = new global::ApproveService.TemplateContainer
            {
                DataTemplate = new global::ApproveService.WorkflowDataTemplate { Guid = Guid.NewGuid().ToString("N"), Name = "Vorlage", XAML = "Vorlage.xml" },
                Workflows = new[]
                {
                    new global::ApproveService.WorkflowContainer { PoolItemInfo = new Dralalio.WFPoolItemInfo { SYS_ID = Guid.NewGuid().ToString("N"), WFNAME = "Freigabe", XAML = "Freigabe.xaml" } }
                }
            };

            global::ApproveService.PacketInfo result = new global::ApproveService.ExportWorkflow(Path.Combine(root, "tmp"), workflowDir).BuildPackage(template, zip);

            Assert.Equal(global::ApproveService.ExportPackageInfoError.COPY_WORKFLOW, result.PackageInfoError);
            Assert.False(File.Exists(zip));
        }
    }
}
