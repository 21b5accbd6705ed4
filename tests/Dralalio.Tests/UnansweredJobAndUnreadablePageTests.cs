using System;
using System.Data.Odbc;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using common_cs;
using Dralalio.Common;
using Dralalio.UACommon.SystemActivity;
using Dralalio.UACommonUD;
using Dralalio.UACommonUD.UADocPrinter;
using UAManagement;
using UAManagement.Context;
using UAManagement.Server;
using Xunit;

namespace Dralalio.Tests
{
    // A job sent while its job server does not answer, an image page that cannot be read when
    // the print job draws it, and a page the save-as system job writes as HTML.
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

        // A page saved as HTML by the save-as system job (SYS_JOB_SAVE_AS) becomes an HTML file
        // (the OCR's hOCR page), not RTF under an .html name. Runs on this machine's database and
        // storage with rows and files of its own, removed afterwards.
        [Fact]
        public void PageSavedAsHtmlIsWrittenAsHtml()
        {
            var ctx = new CBaseSystemContext(null, null);
            string id = Guid.NewGuid().ToString("N").ToUpper();
            string dir = Path.Combine(Path.GetTempPath(), "saveas-" + id), png = Path.Combine(dir, "seite.png");
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            using (var image = new Bitmap(600, 120))
            using (Graphics g = Graphics.FromImage(image))
            using (var font = new Font("DejaVu Sans", 20f))
            {
                g.Clear(Color.White);
                g.DrawString("Rechnung 4711", font, Brushes.Black, 20, 40);
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            CFileItem file = null;
            using (var con = new OdbcConnection(ctx.ConContext.ConnStrUD))
            {
                con.Open();
                try
                {
                    WorkflowMonitorReadingTests.Exec(con, "insert into SYS_MAPPEN (ID, NAME, ERSTELLT, FOLDERTYPE, POS) values (?, 'Mappe', now(), 0, 1)", id);
                    Assert.Null(UAManagement.Capture.Document.Create(id, id, "Rechnung", 0, 0, 0, 0, 0, 1, DateTime.Now, "SU", 0, 3, "", "", "", false, "", null, false, 0, 0, false, con).Error);
                    WorkflowMonitorReadingTests.Exec(con, "insert into SYS_DMS_PAGES (SYS_ID, HEFT_ID, POS) values (?, ?, 1)", id, id);
                    file = CFileItem.AddNew(ctx, id, new FileInfo(png), DOK_ART.DOC, "SU");
                    var request = new ExportRequest { IDs = new[] { id }, ExportType = EXPORT_TYPE.HTML };

                    var res = (BoolResult)typeof(SystemJobExecuteActions).GetMethod("GetFilesForPages", BindingFlags.Static | BindingFlags.NonPublic)
                        .Invoke(null, new object[] { ctx, Path.Combine(dir, "out"), request });

                    Assert.True(res.Result, res.Error?.ErrorMsg);
                    string html = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(dir, "out"))));
                    Assert.Contains("ocr_page", html);
                }
                finally
                {
                    file?.Delete(con);
                    WorkflowMonitorReadingTests.Exec(con, "delete from SYS_DMS_PAGES where SYS_ID = ?", id);
                    WorkflowMonitorReadingTests.Exec(con, "delete from SYS_DMS_HEFT where ID = ?", id);
                    WorkflowMonitorReadingTests.Exec(con, "delete from SYS_MAPPEN where ID = ?", id);
                    Directory.Delete(dir, true);
                }
            }
        }
    }
}
