using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using common_cs;
using UAManagement;
using Xunit;

namespace Imaging.Tests
{
    // The colour detection of common_cs (ImageHelper.GetAutoColorTypeFromFile) with a detector,
    // named in Bririvan.ini, that is still at work when its time is up.
    public sealed class ColorDetectorTests : IDisposable
    {
        readonly string _dir = Path.Combine(Path.GetTempPath(), "colordetector" + Guid.NewGuid().ToString("N"));
        readonly string _oldWinDir = Environment.GetEnvironmentVariable("WINDIR");

        public ColorDetectorTests()
        {
            Directory.CreateDirectory(_dir);
            string detector = Path.Combine(_dir, "UAColorDetector.sh");
            File.WriteAllText(detector, "#!/bin/sh\nsleep 2\ntouch \"" + Path.Combine(_dir, "finished") + "\"\n");
            Process.Start("chmod", "+x \"" + detector + "\"").WaitForExit();
            File.WriteAllText(Path.Combine(_dir, "Bririvan.ini"), "[EXE]\nUACOLORDETECTOR=" + detector + "\n");
            Environment.SetEnvironmentVariable("WINDIR", _dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("WINDIR", _oldWinDir);
            Directory.Delete(_dir, true);
        }

        // The detector is stopped at the timeout (0 minutes here) and the page keeps the default.
        [Fact]
        public void DetectorStillRunningAtTheTimeoutIsStopped()
        {
            int rc = 0;
            Assert.Equal(AdjustColorType.Monochrome, ImageHelper.GetAutoColorTypeFromFile(Path.Combine(_dir, "seite.tif"), ref rc, 0));
            Thread.Sleep(3000);
            Assert.False(File.Exists(Path.Combine(_dir, "finished")), "the detector ran on after its timeout");
        }
    }
}
