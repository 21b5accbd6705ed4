using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using common_cs;
using Dralalio.Common;
using Dralalio.UACommonUD.UADocPrinter;
using UAManagement.Server;
using Xunit;

namespace Dralalio.Tests
{
    // A job sent while its job server does not answer, and an image page that cannot be read when
    // the print job draws it.
    public sealed class UnansweredJobAndUnreadablePageTests
    {
        // No job server listens at the address: the job is not taken, shown by an empty job id.
        [Fact]
        public void JobToAJobServerThatDoesNotAnswerGetsNoJobId()
        {
            var server = new ServerInfo { HOST = "127.0.0.1", PORT = 9 };

            Assert.Equal("", new JobManager(server).DoJob(new Dralalio.UAServiceLib.JobData()));
        }

        // A page file that is no image prints nothing, and the print job goes on to the next item.
        [Fact]
        public void ImagePageThatCannotBeReadEndsItsItem()
        {
            string file = Path.Combine(Path.GetTempPath(), "no-image-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllText(file, "Seite 1");
            var page = new PAGE_UNION();
            page.fDocFile.strPath = file;
            try
            {
                using (var sheet = new Bitmap(826, 1169))
                using (Graphics g = Graphics.FromImage(sheet))
                {
                    var args = new PrintPageEventArgs(g, new Rectangle(100, 100, 626, 969), new Rectangle(0, 0, 826, 1169), null);
                    var item = new GdpPJImageItem(new PrinterSettings(), page, PrintingModus.DMS, IntPtr.Zero, "SU", null);

                    Assert.False(item.DrawPage(args));
                    Assert.False(args.HasMorePages);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
