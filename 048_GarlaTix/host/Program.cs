// Start of the web services: serves GarlaTix.Startup (every service branch: /api/arc, /api/cap,
// /api/job, /api/wf, /api/man, /api/auth, /Token) on the address of a setting, until Ctrl+C or
// SIGTERM. Start() is the host's start, also for the tests.
using System;
using System.Configuration;
using System.Threading;
using Microsoft.Owin.Hosting;
using Microsoft.Owin.Security.DataProtection;

namespace GarlaTix.Host
{
    public static class Program
    {
        private static int Main()
        {
            string url = Setting("GARLATIX_URL", "GarlaTixUrl");
            if (url == null)
            {
                string port = Setting("GARLATIX_PORT", "GarlaTixPort");
                if (port == null)
                {
                    Console.Error.WriteLine("GarlaTix.Host: no address; set GARLATIX_URL or GARLATIX_PORT (or GarlaTixUrl / GarlaTixPort in GarlaTix.Host.exe.config); GARLATIX_HOST (GarlaTixHost) names the host, default localhost.");
                    return 2;
                }
                // loopback by name; GARLATIX_HOST / GarlaTixHost names another host
                url = "http://" + (Setting("GARLATIX_HOST", "GarlaTixHost") ?? "localhost") + ":" + port + "/";
            }

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();

            using (Start(url))
            {
                Console.WriteLine("GarlaTix listens on " + url);
                stop.WaitOne();
            }
            return 0;
        }

        /// <summary>
        /// Serves GarlaTix.Startup at <paramref name="url"/> through Katana's HttpListener server;
        /// dispose the result to stop. Under Mono the pipeline gets a data protection that Mono has.
        /// </summary>
        public static IDisposable Start(string url)
        {
            return WebApp.Start(url, app =>
            {
                if (Type.GetType("Mono.Runtime") != null)
                    app.SetDataProtectionProvider(new MonoDataProtectionProvider(app.Properties["host.AppName"] as string));
                new GarlaTix.Startup().Configuration(app);
            });
        }

        /// <summary>The environment variable, else the appSettings entry; null when both are empty.</summary>
        private static string Setting(string environmentVariable, string appSetting)
        {
            string value = Environment.GetEnvironmentVariable(environmentVariable);
            if (string.IsNullOrWhiteSpace(value))
                value = ConfigurationManager.AppSettings[appSetting];
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }
    }
}
