// Start of the hot-folder service (019 UAJCService, "JCService.exe" in the product's log names),
// which the tree has no program for: a Windows service (run here under mono-service) that builds
// JCService on start (it reads JCService.config beside the program, checks the database and
// watches the configured folders, turning the files into jobs of the job server) and prepares it
// for shut-down on stop, so that the files still waiting stay where they are.
using System.ServiceProcess;

namespace JCService
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new JCServiceHost());
        }
    }

    public class JCServiceHost : ServiceBase
    {
        private UAJCService.JCService _service;

        public JCServiceHost()
        {
            ServiceName = "TORDALIOJCService";
            AutoLog = true;
        }

        protected override void OnStart(string[] args)
        {
            _service = new UAJCService.JCService();
        }

        protected override void OnStop()
        {
            if (_service != null)
                _service.PrepareShutDown();
        }
    }
}
