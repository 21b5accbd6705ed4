using System;
using System.IO;
using System.Linq;
using System.Threading;
using common_cs;
using UAJCService;
using WELTADOR.Services;
using Xunit;

namespace Services.Tests
{
    // The job-charger service (019 JCService) started as its host starts it, on this machine's
    // database, with a configuration of its own: this machine's Unides.ini with TMP in a temporary
    // folder (WINDIR, read by the kernel32 stand-in), its BIN, where config/install.sh put the
    // importer stand-in PlainImport (stubs/MetaDataImport, PDF and TIFF files) into Custom, and
    // JCService.config next to the program with two watched folders: "in" (files lie in the
    // folder) and "mand" (subfolders named by client number). Files must rest an hour before they
    // become jobs, so every file found stays a waiting job while the tests run.
    public sealed class JobChargerFixture : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "jc-" + Guid.NewGuid().ToString("N"));
        readonly string _oldWinDir = Environment.GetEnvironmentVariable("WINDIR");
        readonly string _config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JCService.config");
        public readonly IJCService Service;

        public string In { get { return Path.Combine(Dir, "in"); } }
        public string Mand { get { return Path.Combine(Dir, "mand"); } }

        public JobChargerFixture()
        {
            Directory.CreateDirectory(In);
            File.WriteAllText(Path.Combine(In, "a.pdf"), "a");
            File.WriteAllText(Path.Combine(In, "b.txt"), "b");
            Directory.CreateDirectory(Path.Combine(Mand, "100"));
            Directory.CreateDirectory(Path.Combine(Mand, "200"));
            File.WriteAllText(Path.Combine(Mand, "100", "x.pdf"), "x");
            File.WriteAllText(Path.Combine(Mand, "200", "y.pdf"), "y");
            File.WriteAllText(Path.Combine(Mand, "z.pdf"), "z");

            UseConfiguration(Dir, withImporter: true);
            var data = new JCData { MinimumAgeForFiles = 3600 };
            data.DataEntrys.Add(new JCDataEntry { ID = "jc-in-" + Guid.NewGuid().ToString("N"), UsedDirectory = In, Modul = UniarchModul.UniDocs, MetaDataImporter = "PlainImport" });
            data.DataEntrys.Add(new JCDataEntry { ID = "jc-mand-" + Guid.NewGuid().ToString("N"), UsedDirectory = Mand, Modul = UniarchModul.UniDocs, MetaDataImporter = "PlainImport", SubDirsAsMandant = true });
            data.Save();

            Service = new JCService();
        }

        // Unides.ini of this machine with [DIR] TMP below root; without the importer, BIN too (with
        // no Custom folder).
        public void UseConfiguration(string root, bool withImporter)
        {
            string win = Path.Combine(root, "win");
            Directory.CreateDirectory(win);
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            string ini = Path.Combine(_oldWinDir ?? "/etc/unides", "Unides.ini");
            var lines = File.ReadAllLines(ini).Where(l => !l.StartsWith("TMP=") && (withImporter || !l.StartsWith("BIN="))).ToList();
            if (!withImporter)
            {
                Directory.CreateDirectory(Path.Combine(root, "bin"));
                lines.Insert(lines.IndexOf("[DIR]") + 1, "BIN=" + Path.Combine(root, "bin"));
            }
            lines.Insert(lines.IndexOf("[DIR]") + 1, "TMP=" + Path.Combine(root, "tmp"));
            File.WriteAllLines(Path.Combine(win, "Unides.ini"), lines);
            File.WriteAllLines(Path.Combine(win, "Bririvan.ini"), lines);
            Environment.SetEnvironmentVariable("WINDIR", win);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINDIR", _oldWinDir);
            File.Delete(_config);
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class JobChargerTests : IClassFixture<JobChargerFixture>
    {
        readonly JobChargerFixture _jc;

        public JobChargerTests(JobChargerFixture jc)
        {
            _jc = jc;
        }

        // The service starts its folders on a thread of its own and hears of new files through
        // the watcher: the count is awaited up to 20 s.
        int Count(string dir, bool subDirIsMandant, bool subDirsAsAro, int expected)
        {
            int n = -1;
            for (int i = 0; i < 200 && n != expected; i++)
            {
                if (i > 0) Thread.Sleep(100);
                n = _jc.Service.GetJobCountFromPath(dir, subDirIsMandant, subDirsAsAro).JobCount;
            }
            return n;
        }

        [Fact]
        public void PdfFilesInTheFolderAndDroppedIntoItWaitAsJobsOtherFilesNot()
        {
            Assert.Equal(1, Count(_jc.In, false, false, 1));

            File.WriteAllText(Path.Combine(_jc.In, "c.PDF"), "c");
            File.WriteAllText(Path.Combine(_jc.In, "d.txt"), "d");

            Assert.Equal(2, Count(_jc.In, false, false, 2));
            Thread.Sleep(1000);
            Assert.Equal(2, Count(_jc.In, false, false, 2));
        }

        [Fact]
        public void FolderOfClientNumbersCountsTheFilesOfItsSubfoldersNotThoseLyingInIt()
        {
            Assert.Equal(2, Count(_jc.Mand, false, true, 2));
            Assert.Equal(2, Count(_jc.Mand, true, false, 2));
            Assert.Equal(0, Count(_jc.Mand, false, false, 0));
        }

        [Fact]
        public void ServiceWithoutItsImporterFolderDoesNotStart()
        {
            string root = Path.Combine(_jc.Dir, "noimporter");
            string oldWinDir = Environment.GetEnvironmentVariable("WINDIR");
            try
            {
                _jc.UseConfiguration(root, withImporter: false);

                Exception ex = Assert.ThrowsAny<Exception>(() => new JCService());

                Assert.Equal(string.Format("Das Importer-Verzeichnis {0} konnte nicht gefunden werden.", Path.Combine(root, "bin", "Custom")), ex.Message);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WINDIR", oldWinDir);
            }
        }
    }
}
